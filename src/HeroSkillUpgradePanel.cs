/*
 * Shows one hero skill's icon, name with level, description, and current and next values, and lets
 * the player level it up. The two-argument Show enables upgrading. The Stats overload hides the
 * level-up button and passes equipment stats to the skill data before display. After Show fills
 * the data, the next Update sets the panel height to the sum of the childs heights plus 100.
 * LevelUp sets the same flag, so the resize repeats after the data changes. Close kills any
 * running sequence and slides the panel down before deactivating it.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class HeroSkillUpgradePanel : MonoBehaviour {

    private string heroClass;
    private int skillOrder;

    public List<RectTransform> childs;

    public Image skillIcon;
    public Text skillNameText;
    public Text skillDescriptionText;
    public Text requireLevel10Text;

    public GameObject statsPanel;

    public Text currentLevelText;

    public Text beforeValueText;

    public Text nextLevelText;
    public Text afterValueText;
    public Text maxValueText;

    public Image arrow;

    public GameObject upgradeButtonPanel;

    public RectTransform panel;
    public LocalizedString localizedNextLevel;

    public Button levelUpButton;
    public Text levelUpText;
    public Text requireText;
    public Text maxLevelText;

    /// <summary>
    /// Set by Show and LevelUp. The next Update reads the child heights, resizes the panel and
    /// clears the flag.
    /// </summary>
    private bool updateHeight = false;

    private Sequence updateTimeLeftSequence;

    private bool showUpgrade;

    private Stats equipmentStats;

    public void Show(string heroClass, int skillOrder) {
        this.heroClass = heroClass;
        this.skillOrder = skillOrder;
        showUpgrade = true;
        // Cleared so that stats from an earlier equipment-mode call are not applied again in
        // UpdateData.
        equipmentStats = null;
        Show();
    }

    public void Show(string heroClass, int skillOrder, Stats equipmentStats) {
        this.heroClass = heroClass;
        this.skillOrder = skillOrder;
        showUpgrade = false;
        this.equipmentStats = equipmentStats;
        Show();
    }

    private void Show() {
        SoundManager.Instance.PlayOpenWindowSound();
        // Set before activation, so the first Update after the object becomes active performs the
        // resize.
        updateHeight = true;
        gameObject.SetActive(true);
        UpdateData();
        panel.gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    void Update() {
        if(updateHeight) {
            panel.sizeDelta = new Vector2(panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    private void UpdateData() {
        HeroSkillUpgradeList heroSkillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(heroClass);
        HeroSkillUpgrade heroSkillUpgrade = heroSkillUpgradeList.GetSkillUpgrade(skillOrder);

        // Only the equipment overload sets this field, so only then are stats handed to the skill
        // before its values are read below.
        if (equipmentStats != null) {
            heroSkillUpgrade.SetEquipmentStats(equipmentStats);
        }

        skillIcon.sprite = heroSkillUpgrade.skillIcons;
        // Folds in showUpgrade, so in equipment mode canLevelUp is false: the requirement label
        // shows unless the skill is at max level, and the level-up button is hidden.
        bool canLevelUp = heroSkillUpgrade.CanLevelUp() && showUpgrade;
        bool areSkillPointsEnoughToLevelUp = heroSkillUpgrade.AreSkillPointsEnoughToLevelUp();
        bool isMaxLevel = heroSkillUpgrade.IsLevelMax();

        skillDescriptionText.text = heroSkillUpgrade.GetSkillDescription();

        // The level shown is one-based: a current level of 0 with a maximum of 5 displays "(1/5)".
        skillNameText.text = heroSkillUpgrade.GetSkillName() + string.Format(" ({0}/{1})", heroSkillUpgrade.GetCurrentSkillLevel() + 1, GameContants.GetMaxHeroSkillLevel());
        beforeValueText.text = heroSkillUpgrade.GetSkillBeforeValue();
        afterValueText.gameObject.SetActive(!isMaxLevel);
        nextLevelText.gameObject.SetActive(!isMaxLevel);

        afterValueText.text = heroSkillUpgrade.GetSkillAfterValue();
        // Exactly one of the three labels is visible: level-up when unlocked and not maxed,
        // requirement when locked and not maxed, max-level otherwise.
        levelUpText.gameObject.SetActive(canLevelUp && !isMaxLevel);
        requireText.gameObject.SetActive(!canLevelUp && !isMaxLevel);
        maxLevelText.gameObject.SetActive(isMaxLevel);

        // When the skill is unlocked but points are short, the button stays visible with the cost
        // text but cannot be clicked.
        levelUpButton.interactable = canLevelUp && (areSkillPointsEnoughToLevelUp) && !isMaxLevel;
        levelUpButton.gameObject.SetActive(showUpgrade);

        // Fills only the label made visible above, replacing its placeholders with the required
        // skill's name and level or with the point cost.
        if (!canLevelUp) {
            requireText.text = ((LocalizedString)"skill_info_require_skill_level").ToString().Replace("{SKILL_NAME}", heroSkillUpgrade.GetRequireSkillName()).Replace("{REQUIRE_SKILL_LEVEL}", heroSkillUpgrade.GetRequireSkillLevelForLevelUp().ToString());
        } else {
            levelUpText.text = ((LocalizedString)"skill_info_level_up").ToString().Replace("{SKILL_POINT}", heroSkillUpgrade.GetSkillPointForLevelUp().ToString());
        }

        levelUpButton.onClick.RemoveAllListeners();
        // The lambda captures this call's heroSkillUpgrade. Clearing the listeners above makes
        // each refresh replace the earlier one.
        levelUpButton.onClick.AddListener(() => {
            LevelUp(heroSkillUpgrade);
        });

        // Forces the layout so that child sizes are current when Update next sums them.
        LayoutRebuilder.ForceRebuildLayoutImmediate(panel);
    }

    private float GetTotalHeight() {
        float totalHeight = 0f;

        foreach (RectTransform child in childs) {
            totalHeight += child.sizeDelta.y;
        }

        // Adds 100 units of padding on top of the children's combined height.
        return totalHeight + 100f;
    }

    public void Close() {
        if (updateTimeLeftSequence != null) {
            updateTimeLeftSequence.Kill();
        }

        panel.DOAnchorPosY(-1700f, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() => {

            gameObject.SetActive(false);
        });
    }

    private void UpdateLearinngTimeLeft(HeroSkillUpgrade heroSkillUpgrade) {
        // Runs UpdateLevelUpButton once after a one-second delay. Close kills this sequence if it
        // exists.
        updateTimeLeftSequence = DOTween.Sequence();
        updateTimeLeftSequence.AppendCallback(() => {

            UpdateLevelUpButton(heroSkillUpgrade);
        }).SetDelay(1f).Play();
    }

    private void UpdateLearningTimePrcess(HeroSkillUpgrade heroSkillUpgrade) {

    }

    private void UpdateLevelUpButton(HeroSkillUpgrade heroSkillUpgrade) {

    }

    private void SetTextInButton(Button button, string text) {
        button.transform.GetComponentInChildren<Text>().text = text;
    }

    private void SetTextColorInButton(Button button, bool canLevelUp) {
        // White marks a skill that can be levelled up; red marks one that cannot.
        button.transform.GetComponentInChildren<Text>().color = canLevelUp ? Color.white : Color.red;
    }

    public void LevelUp(HeroSkillUpgrade heroSkillUpgrade) {

        // After the level-up, the data is refreshed and the panel is measured again on the next
        // Update.
        heroSkillUpgrade.LevelUp();
        updateHeight = true;
        UpdateData();
    }
}
