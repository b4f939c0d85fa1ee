/*
 * Hosts the hero list and routes between the skill tree, skill upgrade, skill-point exchange and
 * tooltip sub-panels. Init binds each child SelectHeroPanel to a hero class by index, and it must
 * run before Show or the tutorial accessors. Opening a sub-panel from the list slides this panel
 * down to y -1700, and closing the skill tree slides it back to 0. The other close paths swap one
 * sub-panel for another. currentSelectedHero records which hero the exchange panel was opened for,
 * so that closing the tooltip can reopen it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class HeroDetailPanel : MonoBehaviour, SelectHeroPanel.SelectHeroPanelListener, ExchangeSkillPointPanel.ExchangeSkillPointPanelListener, HeroSkillPanel.HeroSkillPanelListener {

	public RectTransform panel;
	public GameObject heroList;
	public HeroSkillUpgradePanel heroSkillUpgradePanel;
	public HeroSkillPanel heroSkillPanel;
	public ExchangeSkillPointPanel exchangeSkillPanel;
	public SkillToolTipPanel skillToolTipPanel;
	public ScrollRect scrollRect;
	public Button closeButton;

	private string currentSelectedHero;

	/// <summary>
	/// Filled in child order by Init and paired with hero classes by position, so the child order
	/// decides which class each panel shows.
	/// </summary>
	private List<SelectHeroPanel> selectHeroPanels = new List<SelectHeroPanel>();

	public void SetEnabledSkillButtons(bool enable) {
		foreach (SelectHeroPanel selectHeroPanel in selectHeroPanels) {
			selectHeroPanel.SetEnabledSkillButtons (enable);
		}
	}

	public void SetEnabledScrollRect(bool enable) {
		scrollRect.enabled = enable;
	}

	public void SetEnabledCloseButton(bool enable) {
		closeButton.interactable = enable;
	}

	public RectTransform GetUpgradeButtonTransform() {
		// All tutorial hooks target the first hero panel, so they need Init to have added at least
		// one child.
		return selectHeroPanels [0].GetExchangeSkillButtonTransform ();
	}

	public RectTransform GetSkillTreeButtonTransform() {
		return selectHeroPanels [0].GetSkillButtonTransform ();
	}

	public void SetLevelUpTutorialCallback(UnityAction callback) {
		selectHeroPanels [0].SetLevelUpTutorialCallback (callback);
	}

	public void SetSkillTreeTutorialCallback(UnityAction callback) {
		selectHeroPanels [0].SetSkillTreeTutorialCallback (callback);
	}

	public void Init() {
		foreach (Transform child in heroList.transform) {
			selectHeroPanels.Add (child.GetComponent<SelectHeroPanel> ());
		}

		List<string> heroClasses = GameContants.GetAllHeroClass ();
		// The loop runs once for each class, so heroList needs at least as many SelectHeroPanel
		// children as there are classes; extra children are left unbound.
		for (int index = 0; index != heroClasses.Count; index++) {
			selectHeroPanels [index].Show (heroClasses [index], this);
		}


	}

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound ();
		heroSkillPanel.SetHeroSkillPanelListener (this);


		UpdateHeroPanel ();

		gameObject.SetActive (true);
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete (() => {

		});
	}


	public void Hide() {
		panel.DOAnchorPosY (-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			// Touch on castle heroes is restored only after the slide-out completes.
			GameManager.Instance.GetCastle().SetEnableTouchHero(true);
			gameObject.SetActive (false);
		});
	}

	public void UpdateHeroPanel(string heroClass) {
		for (int index = 0; index != selectHeroPanels.Count; index++) {
			// Stops at the first panel whose class matches; an unknown class updates nothing.
			if (selectHeroPanels [index].GetHeroClass ().Equals (heroClass)) {
				selectHeroPanels [index].UpdateData ();
				break;
			}
		}
	}

	public void UpdateHeroPanel() {
		for (int index = 0; index != selectHeroPanels.Count; index++) {
			selectHeroPanels [index].UpdateData ();
		}
	}

	public void OnClickSkillButton (string heroClass) {
		heroSkillPanel.Show (heroClass, true);
		// Slides this panel off screen while the skill tree is shown; CloseHeroSkillPanel
		// refreshes every hero panel and slides this one back.
		panel.DOAnchorPosY (-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME);
	}

	public void CloseHeroSkillPanel() {
		heroSkillPanel.Hide ();

		UpdateHeroPanel ();
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void OnClickExchangeSkillButton(string heroClass) {
		currentSelectedHero = heroClass;
		exchangeSkillPanel.Show (heroClass, this);
		panel.DOAnchorPosY (-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME);
	}

	public void CloseExchangeSkillPanel() {
		exchangeSkillPanel.Hide ();
		// Closing the exchange returns to the skill tree, even when the exchange was opened from
		// the hero list.
		heroSkillPanel.Show ();
	}

	public void OnClickProceedExchangeSkillPoint(string heroClass) {
		exchangeSkillPanel.Hide ();
		heroSkillPanel.Show (heroClass, true);
	}

	public void OnClickSkill(string heroClass, int skillIndex) {
		Debug.Log ("OnClickSkill: " + skillIndex);
		heroSkillUpgradePanel.Show (heroClass, skillIndex);
		heroSkillPanel.Hide ();
	}

	public void OnClickExchangeSkillPoint(string heroClass) {
		currentSelectedHero = heroClass;
		exchangeSkillPanel.Show (heroClass, this);
		heroSkillPanel.Hide ();
	}

	public void CloseSkillDetailPanel() {
		heroSkillUpgradePanel.Close ();
		heroSkillPanel.Show ();
	}

	public void OpenSkillTooltipPanel() {
		skillToolTipPanel.Show ();
		exchangeSkillPanel.Hide ();
	}

	public void CloseSkillTooltipPanel() {
		skillToolTipPanel.Hide ();
		// Reopens the exchange panel for the hero stored when it was last opened, which keeps the
		// tooltip round trip on the same hero.
		exchangeSkillPanel.Show (currentSelectedHero, this);
	}
}
