/*
 * Shows one party member's detail sheet: level, derived combat stats, the equipped weapon and
 * three rings, and the first skill icon. Show(slot, class) stores the slot and class, and
 * ResetStats clears the cached gear and starts a fresh equipmentStats. UpdateData then reads the
 * slot's saved equipment indices, sums each item's stats into equipmentStats and lets the hero
 * prefab compute currentStats from level plus gear. The no-argument Show repeats this for the
 * stored slot, so returning from the inventory refreshes the sheet. Skill button clicks go out
 * through PromptHeroPanelListener, and SaveEqiupment copies the current gear into a per-class
 * preset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PromptHeroPanel : MonoBehaviour {

    /// <summary>
    /// Receiver for the skill button. It must be set through SetPromptHeroPanelListener before that
    /// button is clicked, because the click handler calls it directly.
    /// </summary>
    public interface PromptHeroPanelListener {
        void OnClickSkillButton(string heroClass);
    }

    public InventoryPanel inventoryPanel;
    public PromptHeroSkillUpgradePanel skillPanel;
    public SaveEquipmentPanel saveEquipmentPanel;

    public RectTransform panel;
    public ImageAnimation heroSprite;
    public Text heroClassText;
    public Text levelText;
    public Text expMultiplierText;
    public Text damageValueText;
    public Text healthValueText;
    public Text healthRegenText;
    public Text critValueText;
    public Text critDamageValueText;
    public Text lifeStealText;
    public Text evasionValueText;
    public Text damageReductionText;
    public Button saveEquipmentButton;
    public Button fireButton;

    public Button skillButton;
    public Button firstSkillButton;
    public Image firstSkillIcon;
    public Button weaponButton;
    public Image weaponIcon;
    public Button ringFirstButton;
    public Image ringFirstImage;
    public Button ringSecondButton;
    public Image ringSecondImage;
    public Button ringThirdButton;
    public Image ringThirdImage;

    /// <summary>
    /// Slot and class chosen by the last Show(int, string). The no-argument Show and every
    /// saved-data lookup in this panel reuse them.
    /// </summary>
    private string heroClass;
    private int partySlotIndex;
    private Equipment weapon;
    private Equipment ringFirst;
    private Equipment ringSecond;
    private Equipment ringThird;
    /// <summary>
    /// calculatedStats is the hero's currentStats after Init; equipmentStats is the running sum of
    /// the equipped items' stats that Init receives.
    /// </summary>
    private Stats calculatedStats;
    private Stats equipmentStats;
    private PromptHeroPanelListener listener;

    public int GetSelectedPartySlotIndex() {
        return partySlotIndex;
    }

    public void SetEnableFireButton(bool enable) {
        fireButton.interactable = enable;
    }

    /// <summary>
    /// Must run before UpdateData. UpdateData adds gear onto equipmentStats, so starting from a
    /// fresh CreateBasedStats keeps each item counted once per refresh.
    /// </summary>
    private void ResetStats() {
        weapon = null;
        ringFirst = null;
        ringSecond = null;
        ringThird = null;
        calculatedStats = null;
        equipmentStats = Stats.CreateBasedStats();
    }

    public void SetPromptHeroPanelListener(PromptHeroPanelListener listener) {
        this.listener = listener;
    }

    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();

        ResetStats();
        UpdateData();

        gameObject.SetActive(true);
        panel.DOAnchorPosY(-35, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Show(int partySlotIndex, string heroClass) {
        SoundManager.Instance.PlayOpenWindowSound();

        ResetStats();
        this.heroClass = heroClass;
        this.partySlotIndex = partySlotIndex;

        UpdateData();

        gameObject.SetActive(true);
        panel.DOAnchorPosY(-35, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide() {
        // The panel rests at y -35 while open. The object is deactivated only after the slide to
        // -1800 completes.
        panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    public Stats GetEquipmentStats() {
        return equipmentStats;
    }

    public void UpdateEquipment() {
        UpdateEquipment(GameContants.EquipmentType.Weapon.Value, out weapon, weaponIcon);
        UpdateEquipment(GameContants.EquipmentType.RingFirst.Value, out ringFirst, ringFirstImage);
        UpdateEquipment(GameContants.EquipmentType.RingSecond.Value, out ringSecond, ringSecondImage);
        UpdateEquipment(GameContants.EquipmentType.RingThird.Value, out ringThird, ringThirdImage);
    }

    /// <summary>
    /// Reads the current slot's saved equipment id for one equipment type. An id of -1 means
    /// empty, which hides the icon and leaves equipment null. The dictionary indexer throws if the
    /// slot has no entry for that type. equipment is nulled first so the out parameter is assigned
    /// on every path.
    /// </summary>
    private void UpdateEquipment(string equipmentType, out Equipment equipment, Image icon) {
        equipment = null;

        SavedInventory.PartyMemberEquipment partyMemberEquipment = GameDataManager.Instance.GetSavedInventory().GetPartyMemberEquipment(partySlotIndex);
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();

        int equipmentId = partyMemberEquipment.equipments[equipmentType];
        
        icon.gameObject.SetActive(equipmentId > -1);
        if (equipmentId > -1) {
            SavedInventory.SavedEquipment savedEquipment = savedInventory.GetEquipment(equipmentId);
            EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
            // The saved entry is resolved through the equipment database to get the item's sprite
            // and stats.
            equipment = equipmentDatabase.GetEquipment(savedEquipment);
            icon.sprite = equipment.equipmentSprite;
        }
    }

    public void UpdateData() {
        UpdateEquipment();


        NewSavedGame newSav = GameDataManager.Instance.GetNewSavedGame();

        heroSprite.sprites = GameManager.Instance.GetHeroSprite(heroClass);
        heroSprite.Reset();

        bool unlock = newSav.IsHeroUnlocked(heroClass);
        // Only equipped items contribute. For example, a weapon plus one ring adds two stat sets
        // onto the base.
        if (weapon != null) {
            equipmentStats.Add(weapon.GetAllStats());
        }
        if (ringFirst != null) {
            equipmentStats.Add(ringFirst.GetAllStats());
        }
        if (ringSecond != null) {
            equipmentStats.Add(ringSecond.GetAllStats());
        }
        if (ringThird != null) {
            equipmentStats.Add(ringThird.GetAllStats());
        }


        // Init takes the level and the summed gear stats, and currentStats then holds the totals
        // shown below. The gear therefore has to be summed before this call.
        int heroLevel = newSav.GetHeroLevel(heroClass);
        Hero hero = GameDataManager.Instance.GetHeroPrefab(heroClass);
        hero.Init(heroLevel, equipmentStats);
        calculatedStats = hero.currentStats;

        string name = newSav.GetHeroNameFromPartyIndex(partySlotIndex);

        heroClassText.text = name;
        // Locked heroes show placeholders instead of numbers.
        if (unlock) {
            levelText.text = heroLevel.ToString();
            expMultiplierText.text = calculatedStats.expMultiplierBonus.Max + "%";
            healthValueText.text = string.Format("<color=#C03300>{0}</color>", ConvertStaValueToString(calculatedStats.health.Max));
            healthRegenText.text = calculatedStats.healthRegenPercentage.Max + "%";
            // The damage range colour depends on whether the class deals physical or magical
            // damage. Any other damage type leaves the earlier text in place.
            if (GameContants.GetDamageTypeOfThisHero(heroClass).Equals(GameContants.DamageType.Physical.Value)) {
                damageValueText.text = string.Format("<color=#F88905>{0} ~ {1}</color>",
                                                     ConvertStaValueToString(calculatedStats.minAttack.Max),
                                                     ConvertStaValueToString(calculatedStats.maxAttack.Max));
            } else if (GameContants.GetDamageTypeOfThisHero(heroClass).Equals(GameContants.DamageType.Magical.Value)) {
                damageValueText.text = string.Format("<color=#3398ed>{0} ~ {1}</color>",
                                                     ConvertStaValueToString(calculatedStats.minAttack.Max),
                                                     ConvertStaValueToString(calculatedStats.maxAttack.Max));
            }
            critValueText.text = ConvertStaValueToString(calculatedStats.criticalChance.Max) + "%";
            critDamageValueText.text = ConvertStaValueToString(calculatedStats.criticalDamage.Max) + "%";
            lifeStealText.text = ConvertStaValueToString(calculatedStats.lifeSteal.Max) + "%";
            evasionValueText.text = ConvertStaValueToString(calculatedStats.evasionChance.Max) + "%";
            damageReductionText.text = ConvertStaValueToString(calculatedStats.damageReduction.Max) + "%";
        } else {
            levelText.text = "????";
            expMultiplierText.text = "????";
            healthValueText.text = "????";
            healthRegenText.text = "????";
            damageValueText.text = "???? ~ ????";
            critValueText.text = "????";
            critDamageValueText.text = "????";
            lifeStealText.text = "????";
            evasionValueText.text = "????";
            damageReductionText.text = "????";
        }
        UpdateSkillButtons(unlock);
        // Saving presets is allowed only once the SaveEquipment party upgrade is unlocked.
        saveEquipmentButton.interactable = newSav.IsPartyUpgradeUnlocked(GameContants.PartyUpgrade.SaveEquipment.Value);

        // Listeners are cleared first because UpdateData runs on every Show. Without this, each
        // refresh would add another handler and one click would fire several times. The lambda
        // reads the heroClass field at click time.
        skillButton.onClick.RemoveAllListeners();
        skillButton.onClick.AddListener(() => {
            listener.OnClickSkillButton(heroClass);
        });
    }

    /// <summary>
    /// Shows the first skill's icon and turns on its _2dxFX_Color component while the hero is
    /// locked.
    /// </summary>
    private void UpdateSkillButtons(bool unlock) {
        HeroSkillUpgradeList heroSkillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(heroClass);
        HeroSkillUpgrade skillUpgrade = heroSkillUpgradeList.GetSkillUpgrade(0);
        firstSkillIcon.sprite = skillUpgrade.skillIcons;
        firstSkillIcon.GetComponent<_2dxFX_Color>().enabled = !unlock;

        skillUpgrade = heroSkillUpgradeList.GetSkillUpgrade(1);
    }

    /// <summary>
    /// Stat numbers are formatted for display by GameContants.NumberToString.
    /// </summary>
    private string ConvertStaValueToString(float value) {
        return GameContants.NumberToString(value);
    }

    #region Utility

    private void SetTextInButton(Button button, string text) {
        button.transform.GetComponentInChildren<Text>().text = text;
    }

    #endregion Utility

    #region Sub Panel

    public void ShowSkillPanel() {
    }

    public void CloseSkillPanel() {
        skillPanel.Close();
    }

    #endregion Sub Panel


    #region Button Event


    /// <summary>
    /// Copies the current slot's four saved inventory indices into a new dictionary, including -1
    /// for empty slots. It stores that dictionary as this class's equipment preset and then shows
    /// the confirmation panel.
    /// </summary>
    public void SaveEqiupment() {
        SavedInventory.PartyMemberEquipment partyMemberEquipment = GameDataManager.Instance.GetSavedInventory().GetPartyMemberEquipment(partySlotIndex);

        int weapon = partyMemberEquipment.equipments[GameContants.EquipmentType.Weapon.Value];
        int ringFirst = partyMemberEquipment.equipments[GameContants.EquipmentType.RingFirst.Value];
        int ringSecond = partyMemberEquipment.equipments[GameContants.EquipmentType.RingSecond.Value];
        int ringThird = partyMemberEquipment.equipments[GameContants.EquipmentType.RingThird.Value];

        Dictionary<string, int> equipments = new Dictionary<string, int>() {
            { GameContants.EquipmentType.Weapon.Value   , weapon    },
            { GameContants.EquipmentType.RingFirst.Value, ringFirst },
            { GameContants.EquipmentType.RingSecond.Value, ringSecond },
            { GameContants.EquipmentType.RingThird.Value, ringThird }
        };

        SavedEquipmentPreset savedEquipmentPreset = GameDataManager.Instance.GetSavedEquipmentPreset();
        savedEquipmentPreset.SaveEquipmentForHero(heroClass, equipments);

        saveEquipmentPanel.Show(heroClass);
    }

    #endregion Button Event
}
