/*
 * Keeps a health bar on top of a unit every frame, plus an experience bar when the unit is a hero.
 * The bar follows a point 0.55 world units below the unit, projected to screen space through the
 * main camera. It switches itself off once the unit dies, which also stops its updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBar : MonoBehaviour {

	public Image background;
	public Image hpBar;
	public Image expBar;

	private Unit attachedUnit;
	private bool isHero;
	private string heroClass;

	public bool updatePosition = true;

	void Start () {

	}

	public Unit AttachedUnit {
		get { return attachedUnit; }
		set { attachedUnit = value;
			isHero = false;
		}
	}

	/// <summary>
	/// Must be called after AttachedUnit is set, because that setter clears the hero flag and would
	/// stop the experience bar from updating.
	/// </summary>
	public void SetHeroClass(string heroClass) {
		this.heroClass = heroClass;
		isHero = true;
		Debug.Log ("set hero class: " + heroClass);
	}

	// Update is called once per frame
	void Update () {
		if (attachedUnit != null) {
			if (hpBar == null) {
				return;
			}

			if (updatePosition) {
				Vector3 pos = attachedUnit.transform.position;

				Vector3 screenPosition = Camera.main.WorldToScreenPoint (new Vector3 (pos.x, pos.y - 0.55f, pos.z));
				this.transform.position = screenPosition;
			}

			hpBar.fillAmount = (float) attachedUnit.currentStats.health.Ratio;
			if (isHero) {
				expBar.fillAmount = GameDataManager.Instance.GetNewSavedGame ().GetHeroData (this.heroClass).GetExpRatio ();
			}

			if (attachedUnit.IsDead()) {
				gameObject.SetActive(false);
			}
		}
	}
}
