/*
 * Shows a hero's four skill icons and skill-point count in a sliding panel and passes button
 * clicks on to an outside listener. Show(heroClass, flag) stores the class and the upgrade flag,
 * then Show() reads saved data to fill the texts, wires the button callbacks, activates the object
 * and tweens the panel to y 0. Hide tweens the panel down to -1700 and deactivates the object once
 * the tween completes. The listener must be set through SetHeroSkillPanelListener before any
 * button is clicked, because the callbacks call it directly.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class HeroSkillPanel : MonoBehaviour {

    /// <summary>
    /// Receives the hero class captured when the panel was filled and the zero-based skill slot, 0
    /// to 3.
    /// </summary>
    public interface HeroSkillPanelListener {

        void OnClickSkill(string heroClass, int skillIndex);

        void OnClickExchangeSkillPoint(string heroClass);
    }

    [SerializeField]
    private RectTransform panel;

    [SerializeField]
    private Text skillPointText;

    [SerializeField]
    private List<Image> skillIcons;

    [SerializeField]
    private List<Button> skillButtons;

    [SerializeField]
    private Button exchangeSkillPointButton;

    [SerializeField]
    private Text exchangeSkillPointText;

    private HeroSkillUpgradeList heroSkillUpgradeList;

    private HeroSkillPanelListener listener;

    private string heroClass;

    /// <summary>
    /// When false, UpdateHeroSkillData hides both the exchange button and the skill-point text.
    /// </summary>
    private bool showUpgrade;

    public void SetHeroSkillPanelListener(HeroSkillPanelListener _listener) {
        listener = _listener;
    }

    private void SetUpListener(string _heroClass) {
        // Wires four buttons, so skillButtons needs at least four entries. Copying i into
        // skillIndex gives each lambda its own value; capturing i itself would make every button
        // report 4 once the loop ends.
        for (int i = 0; i != 4; ++i) {
            int skillIndex = i;
            Button button = skillButtons[i];

            // Clearing first stops repeated Show calls from stacking callbacks, so one click makes
            // one listener call.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => {

                this.listener.OnClickSkill(_heroClass, skillIndex);
            });
        }

        exchangeSkillPointButton.onClick.RemoveAllListeners();
        exchangeSkillPointButton.onClick.AddListener(() => {

            this.listener.OnClickExchangeSkillPoint(_heroClass);
        });
    }

    public void Show(string heroClass, bool _showupgrade) {
        this.heroClass = heroClass;
        this.showUpgrade = _showupgrade;
        Show();
    }

    /// <summary>
    /// Reuses the class and flag stored by the last Show(string, bool) call.
    /// </summary>
    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();
        UpdateHeroSkillData(heroClass);
        gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() => {

        });
    }

    public void Hide() {
        panel.DOAnchorPosY(-1700f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => {

            gameObject.SetActive(false);
        });
    }

    private void UpdateHeroSkillData(string _heroClass) {
        long skillPoint = GameDataManager.Instance.GetNewSavedGame().GetHeroData(_heroClass).GetSkillPoint();
        // Uses the plural key only when points exceed 1: 0 or 1 point selects the singular key, 3
        // selects the plural one. The count then replaces {SKILL_POINT} in the translated text.
        LocalizedString availableText = (skillPoint > 1) ? "upgrade_skill_menu_skill_points_available" : "upgrade_skill_menu_skill_point_available";
        skillPointText.text = availableText.ToString().Replace("{SKILL_POINT}", skillPoint.ToString());

        heroSkillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(_heroClass);
        for (int i = 0; i != 4; ++i) {
            skillIcons[i].sprite = heroSkillUpgradeList.GetSkillUpgrade(i).skillIcons;
        }

        SetUpListener(_heroClass);

        long heroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(_heroClass);
        // If the saved level is below REBIRTH_LEVEL, the button is disabled and its label shows
        // the level required instead.
        bool canRebirth = heroLevel >= GameContants.Values.REBIRTH_LEVEL;

        if (canRebirth) {
            exchangeSkillPointText.text = ((LocalizedString)"upgrade_hero_exchange_skill_point").ToString();
        } else {
            exchangeSkillPointText.text = ((LocalizedString)"skill_info_require_hero_level").ToString().Replace("{REQUIRE_HERO_LEVEL}", GameContants.Values.REBIRTH_LEVEL.ToString());
        }

        exchangeSkillPointButton.interactable = canRebirth;
        // Even when canRebirth is true, the button stays hidden while showUpgrade is false.
        exchangeSkillPointButton.gameObject.SetActive(showUpgrade);
        skillPointText.gameObject.SetActive(showUpgrade);
    }
}
