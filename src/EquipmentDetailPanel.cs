/*
 * Shows a saved item from the party screen with its icon, upgrade-tagged name, tier and stat
 * lines, and one button that equips or removes it. Callers set the equip and remove listeners
 * first. ShowWithEquipButton and ShowWithRemoveButton rewire the button to run this panel's own
 * action and then that listener. Both go through Show, which stores the slot and item that Equip
 * and Remove use later. The height is recomputed once, on the next Update after new data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.Events;
using DG.Tweening;

public class EquipmentDetailPanel : MonoBehaviour
{
    public RectTransform panel;
    public Image icon;
    public Text tierText;
    public Text equipmentNameText;
    public Text normalStatText;
    public Text enchantedStatText;
    public Text legendaryStatText;
    public Button equipmentButton;
    public Text equipText;
    public List<RectTransform> childs;

    private bool updateHeight;
    private int partySlotIndex;
    private string equipmentType;
    private SavedInventory.SavedEquipment savedEquipment;
    /// <summary>
    /// Callbacks added to the button after Equip or Remove, so they run after the inventory change
    /// and after the hide slide has started.
    /// </summary>
    private UnityAction onEquipedListener;
    private UnityAction onRemovedListener;

    /// <summary>
    /// Must be set before ShowWithEquipButton, because the listener is read at that point; a later
    /// change takes effect only on the next show.
    /// </summary>
    public void SetOnEquipedListener(UnityAction onEquipedListener)
    {
        this.onEquipedListener = onEquipedListener;
    }

    public void SetOnRemovedListener(UnityAction onRemovedListener)
    {
        this.onRemovedListener = onRemovedListener;
    }

    private void Update()
    {
        if (updateHeight)
        {
            this.panel.sizeDelta = new Vector2(this.panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    private float GetTotalHeight()
    {
        float height = 0;
        foreach(RectTransform child in childs)
        {
            height += child.sizeDelta.y;
        }
        height += 100;
        return height;
    }

    public void ShowWithEquipButton(int partySlotIndex, string equipmentType, SavedInventory.SavedEquipment savedEquipment)
    {
        this.equipmentType = equipmentType;
        this.equipText.text = ((LocalizedString)"prompt_hero_menu_equip").ToString();

        // Clears earlier listeners, so switching between equip and remove modes never leaves both
        // actions on the button.
        this.equipmentButton.onClick.RemoveAllListeners();
        this.equipmentButton.onClick.AddListener(Equip);
        this.equipmentButton.onClick.AddListener(onEquipedListener);

        this.Show(partySlotIndex, savedEquipment);
    }

    public void ShowWithRemoveButton(int partySlotIndex, string equipmentType, SavedInventory.SavedEquipment savedEquipment)
    {
        this.equipmentType = equipmentType;
        this.equipText.text = ((LocalizedString)"prompt_hero_menu_remove").ToString();

        this.equipmentButton.onClick.RemoveAllListeners();
        this.equipmentButton.onClick.AddListener(Remove);
        this.equipmentButton.onClick.AddListener(onRemovedListener);

        this.Show(partySlotIndex, savedEquipment);
    }

    public void Show(int partySlotIndex, SavedInventory.SavedEquipment savedEquipment)
    {
        SoundManager.Instance.PlayOpenWindowSound();
        this.partySlotIndex = partySlotIndex;
        this.savedEquipment = savedEquipment;
        EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
        Equipment equipment = equipmentDatabase.GetEquipment(savedEquipment.equipmentSubType, savedEquipment.equipmentKey);
        // The saved item's bonus stats are applied to the database equipment before its upgrade
        // level and stats are read below.
        equipment.ApplyBonusStats(savedEquipment);

        updateHeight = true;
        icon.sprite = equipment.equipmentSprite;

        int equipmentUpgradeLevel = equipment.GetEquipmentUpgradeLevel();
        Debug.Log("equipmentUpgradeLevel: " + equipmentUpgradeLevel);
        string equipmentName = savedEquipment.equipmentName;
        if (equipmentUpgradeLevel > 0)
        {
            // Upgrade level 2 turns "Sword" into "Sword [+2]"; level 0 leaves the name unchanged.
            equipmentName += string.Format(" [+{0}]", equipmentUpgradeLevel);
        }
        this.equipmentNameText.text = equipmentName;


        if (savedEquipment.legendaryStatBonuses.Count == 0)
        {
            equipmentNameText.color = new Color32(0, 128, 255, 255);
        }
        else if (savedEquipment.legendaryStatBonuses.Count > 0)
        {
            equipmentNameText.color = new Color32(255, 0, 255, 255);
        }
        this.tierText.text = ((LocalizedString)"equipment_shop_menu_tier").ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());

        // Upgraded items show the base stats alongside the stats with the upgrade bonus; level 0
        // shows only the base stats.
        if (equipmentUpgradeLevel == 0)
        {
            this.normalStatText.text = GameContants.GetStatString(equipment.GetNormalStats());
        }
        else if (equipmentUpgradeLevel > 0)
        {
            this.normalStatText.text = GameContants.GetAttackDamageStatString(equipment.GetNormalStats(), equipment.GetNormalStatsWithUpgradeBonus());
        }

        // These bonus lines come from the saved item's own lists, not from the equipment record.
        string enchantedStatBonusString = GameContants.GetStatString(savedEquipment.enchantedStatBonuses);
        this.enchantedStatText.gameObject.SetActive(enchantedStatBonusString.Length > 0);
        this.enchantedStatText.text = enchantedStatBonusString;

        string legendaryStatBonusString = GameContants.GetStatString(savedEquipment.legendaryStatBonuses);
        this.legendaryStatText.gameObject.SetActive(legendaryStatBonusString.Length > 0);
        this.legendaryStatText.text = legendaryStatBonusString;



        this.gameObject.SetActive(true);

        this.panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void Equip()
    {
        // Weapons play the weapon sound, and every other type plays the ring sound.
        if (equipmentType.Equals(GameContants.EquipmentType.Weapon.Value))
        {
            SoundManager.Instance.Play("equip_weapon");
        }
        else
        {
            SoundManager.Instance.Play("equip_ring");
        }
        
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        // Uses the slot, type and item stored by the last Show call.
        savedInventory.Equip(partySlotIndex, equipmentType, savedEquipment);
        Hide();
    }

    public void Remove()
    {
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        // Same stored slot, type and item as Equip; the panel then slides out.
        savedInventory.RemoveEquipment(partySlotIndex, equipmentType, savedEquipment);
        Hide();
    }
}
