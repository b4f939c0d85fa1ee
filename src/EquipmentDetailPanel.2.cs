using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using I2.Loc;
using System.Collections.Generic;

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
    private UnityAction onEquipedListener;
    private UnityAction onRemovedListener;

    /// <summary>
    /// The listener is captured when a Show method adds it to the button, so it must be set before
    /// ShowWithEquipButton is called.
    /// </summary>
    public void SetOnEquipedListener(UnityAction onEquipedListener)
    {
        this.onEquipedListener = onEquipedListener;
    }

    public void SetOnRemovedListener(UnityAction onRemovedListener)
    {
        this.onRemovedListener = onRemovedListener;
    }

    void Update()
    {
        if (updateHeight == true)
        {
            panel.sizeDelta = new Vector2(panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    float GetTotalHeight()
    {
        float totalHeight = 0;
        foreach (RectTransform child in childs)
        {
            totalHeight += child.sizeDelta.y;
        }

        return totalHeight + 100;
    }

    public void ShowWithEquipButton(int partySlotIndex, string equipmentType, SavedInventory.SavedEquipment savedEquipment)
    {
        this.equipmentType = equipmentType;
        LocalizedString eqipLocalizedString = "prompt_hero_menu_equip";
        equipText.text = eqipLocalizedString.ToString();
        // Listeners are cleared first so that equip and remove handlers from earlier openings
        // never stack up.
        equipmentButton.onClick.RemoveAllListeners();
        // Equip is added before the callback, so the inventory is already changed when the
        // callback runs.
        equipmentButton.onClick.AddListener(Equip);
        equipmentButton.onClick.AddListener(onEquipedListener);
        Show(partySlotIndex, savedEquipment);
    }

    public void ShowWithRemoveButton(int partySlotIndex, string equipmentType, SavedInventory.SavedEquipment savedEquipment)
    {
        this.equipmentType = equipmentType;
        LocalizedString removeLocalizedString = "prompt_hero_menu_remove";
        equipText.text = removeLocalizedString.ToString();
        equipmentButton.onClick.RemoveAllListeners();
        // Remove is added before the callback, so the equipment is already removed when the
        // callback runs.
        equipmentButton.onClick.AddListener(Remove);
        equipmentButton.onClick.AddListener(onRemovedListener);
        Show(partySlotIndex, savedEquipment);
    }

    public void Show(int partySlotIndex, SavedInventory.SavedEquipment savedEquipment)
    {
        SoundManager.Instance.PlayOpenWindowSound();
        this.partySlotIndex = partySlotIndex;
        this.savedEquipment = savedEquipment;

        EquipmentDatabase database = GameDataManager.Instance.equipmentDatabase;
        Equipment equipment = database.GetEquipment(savedEquipment.equipmentSubType, savedEquipment.equipmentKey);
        // Bonus stats from the saved item are applied to the database equipment before any of its
        // stats are read.
        equipment.ApplyBonusStats(savedEquipment);

        updateHeight = true;
        icon.sprite = equipment.equipmentSprite;

        // The name comes from the saved item rather than the database entry, so a per-item name is
        // kept.
        equipmentNameText.text = savedEquipment.equipmentName;
        if (savedEquipment.legendaryStatBonuses.Count == 0)
        {
            equipmentNameText.color = new Color32(0, 128, 255, 255);
        }
        else if (savedEquipment.legendaryStatBonuses.Count > 0)
        {
            equipmentNameText.color = new Color32(255, 0, 255, 255);
        }

        LocalizedString tierLocalizedString = "equipment_shop_menu_tier";
        tierText.text = tierLocalizedString.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());

        normalStatText.text = GameContants.GetStatString(equipment.GetNormalStats());
        
        string enchantedText = GameContants.GetStatString(savedEquipment.enchantedStatBonuses);
        // An empty bonus string hides its text object, so the height sum can shrink.
        enchantedStatText.gameObject.SetActive(enchantedText.Length > 0);
        enchantedStatText.text = enchantedText;

        string legendaryText = GameContants.GetStatString(savedEquipment.legendaryStatBonuses);
        legendaryStatText.gameObject.SetActive(legendaryText.Length > 0);
        legendaryStatText.text = legendaryText;        

        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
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
        // Equip requires a Show method to have set partySlotIndex, equipmentType and
        // savedEquipment beforehand.
        savedInventory.Equip(partySlotIndex, equipmentType, savedEquipment);
        Hide();
    }

    public void Remove()
    {
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        savedInventory.RemoveEquipment(partySlotIndex, equipmentType, savedEquipment);
        Hide();
    }
}
