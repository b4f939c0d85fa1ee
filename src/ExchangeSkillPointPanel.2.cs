using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Confirms trading a hero's levels for skill points; the amounts are worked out when the panel
/// opens.
/// </summary>
public class ExchangeSkillPointPanel : MonoBehaviour {

	/// <summary>
	/// Told after the exchange is applied so the caller can move to the next panel.
	/// </summary>
	public interface ExchangeSkillPointPanelListener {
		void OnClickProceedExchangeSkillPoint(string heroClass);
	}

	public RectTransform panel;

	public Text descriptionText;

	private string heroClass;
	private ExchangeSkillPointPanelListener listener;

	private int heroLevel;
	private int skillPoint;
	private int subLevel;

	public void Show(string heroClass, ExchangeSkillPointPanelListener listener) {
		this.heroClass = heroClass;
		this.listener = listener;

		SoundManager.Instance.PlayOpenWindowSound ();

		// Skill points and the level to reset to both come from the level read here; Proceed uses
		// these stored values, not a fresh read.
		heroLevel = GameDataManager.Instance.GetNewSavedGame ().GetHeroLevel (heroClass);
		skillPoint = GameContants.GetSkillPointForLevel (heroLevel);
		subLevel = GameContants.SubtractHeroLevelBeforeExchangeSkillPoint (heroLevel);


        LocalizedString locStr = "exchange_skill_point_menu_exchange_description";
        // Every placeholder in the localized text is swapped by plain string replace; the
        // multiplier is shown with two decimals, e.g. 1.5 becomes "1.50".
        descriptionText.text = ((string)locStr).Replace("{HERO_CLASS}", heroClass).Replace("{RESET_TO_LEVEL}", subLevel.ToString()).Replace("{EARNED_SKILL_POINT}", skillPoint.ToString()).Replace("{EXP_MULTIPLIER_BONUS}", GameContants.GetExpMultiplierBonusForRebirth(heroLevel).ToString("0.00"));

		gameObject.SetActive (true);
		panel.DOAnchorPosY (-80, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide() {
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false );
        });
	}

	public void Proceed() {
		// The listener must have been set by Show before this runs.
		GameDataManager.Instance.GetNewSavedGame ().GetHeroData (heroClass).ExchangeSkill(skillPoint, subLevel);

		listener.OnClickProceedExchangeSkillPoint (heroClass);
	}

}
