using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small party portrait whose health fill follows its hero every frame once Init has set the hero.
/// </summary>
public class HeroGameplayPanel : MonoBehaviour
{
	public Image heroImage;
	public Image graveImage;
    public Image hpBar;

	ImageAnimation heroSprite;

	Hero hero;

	public void Init(Hero hero) {
		this.hero = hero;
		heroSprite = heroImage.GetComponent<ImageAnimation>();
		heroSprite.sprites = GameManager.Instance.GetHeroSprite(hero.heroClass);
		heroSprite.Reset();
	}

	void Update() {
		if (hero != null)
        {
			// Before Init the hero is null and the bar is left unchanged.
			hpBar.fillAmount = hero.currentStats.health.Ratio;
        }
	}
}
