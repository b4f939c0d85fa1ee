/*
 * Shows one skill's detail: icon, name with the level out of the maximum, description and current
 * value. Show activates the object, fills the texts and forces a layout rebuild. The next Update
 * then sets the panel's height from the summed heights of the listed children. LevelUp repeats
 * that refresh after raising the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PromptHeroSkillUpgradePanel : MonoBehaviour {

    private string heroClass;
    private int skillOrder;

    public List<RectTransform> childs;
    public Image skillIcon;
    public Text skillNameText;
    public Text skillDescriptionText;
    public GameObject statsPanel;
    public Text currentLevelText;
    public Text beforeValueText;
    public RectTransform panel;

    private bool updateHeight;
    private Sequence updateTimeLeftSequence;

    private bool showUpgrade;
    private Stats equipmentStats;

    public void Show(string heroClass, int skillOrder) {
        this.heroClass = heroClass;
        this.skillOrder = skillOrder;

        showUpgrade = true;
        equipmentStats = null;
        Show();
    }
    /// <summary>
    /// Receives the hero panel's gear totals, which UpdateData passes to the skill upgrade so its
    /// values include equipment.
    /// </summary>
    public void Show(string heroClass, int skillOrder, Stats equipmentStats) {
        this.heroClass = heroClass;
        this.skillOrder = skillOrder;

        showUpgrade = false;
        this.equipmentStats = equipmentStats;
        Show();
    }

    private void Show() {
        SoundManager.Instance.PlayOpenWindowSound();

        // The height is applied in Update rather than here, after ForceRebuildLayoutImmediate in
        // UpdateData has sized the children.
        updateHeight = true;

        gameObject.SetActive(true);
        UpdateData();
        panel.gameObject.SetActive(true);
        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    private void Update() {
        if(updateHeight) {
            panel.sizeDelta = new Vector2(panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    private void UpdateData() {
        HeroSkillUpgradeList heroSkillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(heroClass);
        HeroSkillUpgrade heroSkillUpgrade = heroSkillUpgradeList.GetSkillUpgrade(skillOrder);

        if (equipmentStats != null) {
            heroSkillUpgrade.SetEquipmentStats(equipmentStats);
        }

        skillIcon.sprite = heroSkillUpgrade.skillIcons;
        // The stored level is shown plus one, so a value of 2 reads as (3/max).
        skillNameText.text = heroSkillUpgrade.GetSkillName() + string.Format("\n({0}/{1})", heroSkillUpgrade.GetCurrentSkillLevel() + 1, GameContants.GetMaxHeroSkillLevel());
        skillDescriptionText.text = heroSkillUpgrade.GetSkillDescription();
        beforeValueText.text = heroSkillUpgrade.GetSkillBeforeValue();
        LayoutRebuilder.ForceRebuildLayoutImmediate(panel);
    }

    /// <summary>
    /// Sums the heights of the children in childs and adds 100. For example, children of 200, 150
    /// and 300 give 750.
    /// </summary>
    private float GetTotalHeight() {
        float totalHeight = 0;

        foreach(RectTransform child in childs) {
            totalHeight += child.sizeDelta.y;
        }

        return totalHeight + 100; // extra room to padding
    }

    /// <summary>
    /// Kills the pending time-left sequence, if one was started, before sliding the panel to y
    /// -1700 and deactivating it.
    /// </summary>
    public void Close() {
        if (updateTimeLeftSequence != null) {
            updateTimeLeftSequence.Kill();
        }

        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Schedules a one-shot callback to UpdateLevelUpButton after a one-second delay. The sequence
    /// is kept in a field so Close can kill it.
    /// </summary>
    private void UpdateLearinngTimeLeft(HeroSkillUpgrade heroSkillUpgrade) {
        updateTimeLeftSequence = DOTween.Sequence();
        updateTimeLeftSequence.AppendCallback(() => {
            UpdateLevelUpButton(heroSkillUpgrade);
        });
        updateTimeLeftSequence.SetDelay(1);
        updateTimeLeftSequence.Play();
    }

    private void UpdateLearningTimePrcess(HeroSkillUpgrade heroSkillUpgrade) {
        
    }

    private void UpdateLevelUpButton(HeroSkillUpgrade heroSkillUpgrade) {
        
    }

    private void SetTextInButton(Button button, string text) {
        button.transform.GetComponentInChildren<Text>().text = text;
    }

    /// <summary>
    /// The text is white when the skill can level up and red otherwise.
    /// </summary>
    private void SetTextColorInButton(Button button, bool canLevelUp) {
        button.transform.GetComponentInChildren<Text>().color = canLevelUp ? Color.white : Color.red;
    }




    /// <summary>
    /// Setting updateHeight makes the next Update resize the panel to fit the refreshed texts.
    /// </summary>
    public void LevelUp(HeroSkillUpgrade heroSkillUpgrade) {
        heroSkillUpgrade.LevelUp();
        updateHeight = true;
        UpdateData();
    }
}
