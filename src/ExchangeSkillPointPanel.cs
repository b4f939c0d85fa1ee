/*
 * Lets the player choose how many hero levels to trade for skill points before confirming. Show
 * keeps the hero's current level as maxHeroLevel and starts the working heroLevel there. The
 * buttons move heroLevel in steps of 10, and each step recomputes the skill points earned and
 * subLevel, the level the text reports as reset-to. Proceed applies those two values to the hero
 * data and notifies the listener; hiding is left to the caller.
 */
using System;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeSkillPointPanel : MonoBehaviour {

	public RectTransform panel;
	public Text descriptionText;

	public Button increaseLevelButton;
	public Button decreaseLevelButton;

	private string heroClass;
	private ExchangeSkillPointPanelListener listener;

	#region REFERENCE HERO LEVEL FEILD
	private int maxHeroLevel;
	private int heroLevel;

	private int skillPoint;
	private int subLevel;
	#endregion

	/// <summary>
	/// Called after the exchange has been applied, with the hero class that changed.
	/// </summary>
	public interface ExchangeSkillPointPanelListener {
		void OnClickProceedExchangeSkillPoint(string heroClass);
	}

	public void Show(string heroClass, ExchangeSkillPointPanelListener listener) {
		this.heroClass = heroClass;
		this.listener = listener;

		SoundManager.Instance.PlayOpenWindowSound();

        maxHeroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(heroClass);
        heroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(heroClass);
		skillPoint = GameContants.GetSkillPointForLevel(maxHeroLevel);

        // The second term counts the levels stepped down from the maximum, so it is 0 when the
        // panel opens.
        subLevel = GameContants.SubtractHeroLevelBeforeExchangeSkillPoint(heroLevel) + (maxHeroLevel - heroLevel);

		UpdateInformationText();
		UpdateLevelButtons();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-80, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void Hide() {
		panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
	}

	public void Proceed(){
        GameDataManager.Instance.GetNewSavedGame().GetHeroData(heroClass).ExchangeSkill(skillPoint, subLevel);
		listener.OnClickProceedExchangeSkillPoint(heroClass);
	}

	private void UpdateInformationText(){
		LocalizedString str = "exchange_skill_point_menu_exchange_description";
		descriptionText.text = str.ToString().Replace("{HERO_CLASS}", heroClass).Replace("{RESET_TO_LEVEL}", subLevel.ToString())
			.Replace("{EARNED_SKILL_POINT}", skillPoint.ToString()).Replace("{EXP_MULTIPLIER_BONUS}", GameContants.GetExpMultiplierBonusForRebirth(heroLevel).ToString("0.00"));
	}

	private void UpdateLevelButtons() {
        // Both limits are derived from maxHeroLevel and REBIRTH_LEVEL, the same bounds that clamp
        // heroLevel in the step methods.
        increaseLevelButton.interactable = heroLevel < maxHeroLevel;
        decreaseLevelButton.interactable = subLevel < maxHeroLevel - GameContants.Values.REBIRTH_LEVEL;
	}

	/// <summary>
	/// Adds 10 but caps at maxHeroLevel; with heroLevel 85 and a cap of 90, one
	/// step gives 90, not 95.
	/// </summary>
	public void IncreaseLevelForExchangeSkillPoint(){
		heroLevel += GameContants.Values.REBIRTH_LEVEL;
		if (heroLevel >= maxHeroLevel) {
			heroLevel = maxHeroLevel;
		}

		skillPoint = GameContants.GetSkillPointForLevel(heroLevel);

		subLevel = GameContants.SubtractHeroLevelBeforeExchangeSkillPoint(heroLevel) + (maxHeroLevel - heroLevel);

		UpdateLevelButtons();
		UpdateInformationText();
	}

	/// <summary>
	/// Subtracts 10 but never goes below REBIRTH_LEVEL.
	/// </summary>
	public void DecreaseLevelForExchangeSkillPoint(){
		heroLevel -= GameContants.Values.REBIRTH_LEVEL;

		if (heroLevel <= GameContants.Values.REBIRTH_LEVEL) {
			heroLevel = GameContants.Values.REBIRTH_LEVEL;
		}

		skillPoint = GameContants.GetSkillPointForLevel(heroLevel);

		subLevel = GameContants.SubtractHeroLevelBeforeExchangeSkillPoint(heroLevel) + (maxHeroLevel - heroLevel);

		UpdateLevelButtons();
		Debug.Log("heroLevel: " + heroLevel + ", sub level: " + subLevel);
		UpdateInformationText();
	}

	private void UpdateIncreaseLevelButton() {
        increaseLevelButton.interactable = heroLevel < maxHeroLevel;
	}
}
