/*
 * Shows one hero's portrait animation and health fill. Init must run first: until a hero is set,
 * Update leaves the fill untouched, and after that it copies the health ratio every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroGameplayPanel : MonoBehaviour {
	public Image heroImage;
	public Image graveImage;
	public Image hpBar;

	private ImageAnimation heroSprite;
	private Hero hero;

	public void Init(Hero hero) {
		this.hero = hero;
		heroSprite = heroImage.GetComponent<ImageAnimation> ();
		heroSprite.sprites = GameManager.Instance.GetHeroSprite (hero.heroClass);
		heroSprite.Reset ();
	}

	private void Update() {
		if (hero != null) {
			hpBar.fillAmount = (float)hero.currentStats.health.Ratio;
		}
	}
}
