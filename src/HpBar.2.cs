using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating health bar that follows a unit on screen and hides itself when the unit dies.
/// </summary>
public class HpBar : MonoBehaviour
{
	public Image background;
	public Image hpBar;
    public Image expBar;

    Unit attachedUnit;
    bool isHero = false;
    string heroClass;

    public bool updatePosition = true;

	void Start()
	{

	}

	public Unit AttachedUnit 
	{
        get { return attachedUnit; }
        set { attachedUnit = value;
            // Assigning a unit clears the hero flag; call SetHeroClass after setting the unit, or
            // the experience bar will not update.
            isHero = false;
        }
    }

    public void SetHeroClass(string heroClass)
    {
        this.heroClass = heroClass;
        isHero = true;
        Debug.Log("set hero class: " + heroClass);
    }

	void Update()
	{
		if (attachedUnit != null)
		{
            if (hpBar == null) {
                return;
            }

            if (updatePosition) {
                Vector3 position = attachedUnit.transform.position;
                // The bar sits 0.55 world units below the unit's position, converted to screen
                // space with the main camera.
                Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(position.x,position.y - 0.55f, position.z));
                transform.position = screenPos;
            }

			hpBar.fillAmount = attachedUnit.currentStats.health.Ratio;

            if (isHero) {
                expBar.fillAmount = GameDataManager.Instance.GetNewSavedGame().GetHeroData(heroClass).GetExpRatio();
            }

            // Once hidden, Update stops running, so the bar stays hidden until it is reactivated
            // from outside.
            if (attachedUnit.IsDead()) {
                gameObject.SetActive(false);
            }
		}
	}
}
