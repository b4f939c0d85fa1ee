using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestEquipmentShopDetailPanel : MonoBehaviour
{
    public RectTransform panel;
    public Image icon;
    public Text equipmentNameText;
    public Text tierText;
    public Text normalStatText;
    public Text enchantedStatText;
    public Text legendaryStatText;
    public Button sellButton;
    public Text sellText;
    public Button newBonusButton;
    public Text newBonusText;
    public List<RectTransform> childs;
    
    private bool updateHeight;
    private string equipmentKey;
    private string equipmentType;
    private SavedInventory.SavedEquipment savedEquipment;
    private int sellBackPrice;
    private bool fromMysteriousChest;

    public bool IsFromMysteriousChest()
    {
        return fromMysteriousChest;
    }

    public SavedInventory.SavedEquipment GetSavedEquipment()
    {
        return savedEquipment;
    }

    public int GetSellBackPrice()
    {
        return sellBackPrice;
    }

    /// <summary>
    /// The height is applied one frame after the data changes, presumably so child sizes reflect
    /// the new text first.
    /// </summary>
    void Update()
    {
        if (updateHeight == true)
        {
            // The height is applied only when UpdateData sets the flag, not on every frame.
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

        // The total is the sum of the child heights plus 100; children of 200, 150 and 50 give a
        // height of 500.
        return totalHeight + 100;
    }

    protected void UpdateData()
    {
        Equipment equipment = GameDataManager.Instance.equipmentDatabase.GetEquipment(savedEquipment);

        icon.sprite = equipment.equipmentSprite;
        equipmentNameText.text = equipment.equipmentName;
        // The name is blue when the item has no legendary bonuses and magenta when it has any.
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
        
        string enchantedText = GameContants.GetStatString(equipment.GetEnchantedBonusList());
        enchantedStatText.gameObject.SetActive(enchantedText.Length > 0);
        enchantedStatText.text = enchantedText;

        string legendaryText = GameContants.GetStatString(equipment.GetLegendaryBonusList());
        legendaryStatText.gameObject.SetActive(legendaryText.Length > 0);
        legendaryStatText.text = legendaryText;

        // The sell price is stored so callers can read it through GetSellBackPrice.
        sellBackPrice = equipment.GetSellPrice();
        LocalizedString sellLocalizedString = "equipment_shop_menu_sell";
        sellText.text = sellLocalizedString.ToString().Replace("{SELL_PRICE}", GameContants.NumberToString(sellBackPrice));
        updateHeight = true;
    }

    public void ShowFromMysteriousChest(SavedInventory.SavedEquipment savedEquipment, int rank)
    {
        fromMysteriousChest = true;
        this.savedEquipment = savedEquipment;
        // Items from the mysterious chest hide both the sell and the new-bonus rows by
        // deactivating their parent objects.
        sellButton.transform.parent.gameObject.SetActive(false);
        newBonusButton.transform.parent.gameObject.SetActive(false);
        UpdateData();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(-50, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public void ShowFromLegendaryChest(SavedInventory.SavedEquipment savedEquipment)
    {
        fromMysteriousChest = false;
        this.savedEquipment = savedEquipment;

        LocalizedString newBonusString = "equipment_shop_menu_random_new_stats";
        // The reroll price is inserted into the {NEW_BONUS_PRICE} placeholder of the localized
        // text.
        newBonusText.text = newBonusString.ToString().Replace("{NEW_BONUS_PRICE}", GameContants.Values.RANDOM_NEW_STATS_PRICE.ToString());
        sellButton.transform.parent.gameObject.SetActive(false);
        newBonusButton.transform.parent.gameObject.SetActive(true);
        
        UpdateData();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(-50, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
