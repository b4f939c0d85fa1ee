/*
 * Shows one piece of equipment offered by a chest: icon, name colored by legendary status, tier,
 * stat lines and sell price. Both Show methods set the source flag and the saved equipment, choose
 * which button rows are visible, then call UpdateData and slide the panel in. UpdateData raises a
 * flag that the next Update uses to resize the panel to its children's total height. The getters
 * let callers read the saved equipment, sell price and source after the panel is shown.
 */
using DG.Tweening;
using I2.Loc;
using System;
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

    /// <summary>
    /// Set by UpdateData and cleared after one resize in Update, so the height is recomputed once
    /// per data change rather than every frame.
    /// </summary>
    private bool updateHeight;
    private string equipmentKey;
    private string equipmentType;
    private SavedInventory.SavedEquipment savedEquipment;
    private int sellBackPrice;
    private bool fromMysteriousChest;

    public bool IsFromMysteriousChest()
    {
        return this.fromMysteriousChest;
    }

    public SavedInventory.SavedEquipment GetSavedEquipment()
    {
        return this.savedEquipment;
    }

    public int GetSellBackPrice()
    {
        return this.sellBackPrice;
    }

    private void Update()
    {
        if (updateHeight)
        {
            this.panel.sizeDelta = new Vector2(this.panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    /// <summary>
    /// Sums the heights of the listed children and adds 100, so children of 200, 150 and 80 give
    /// 530. Children not in childs are not counted.
    /// </summary>
    private float GetTotalHeight()
    {
        float height = 0;
        foreach (RectTransform child in childs)
        {
            height += child.sizeDelta.y;
        }
        height += 100;
        return height;
    }

    protected void UpdateData()
    {
        Equipment equipment = GameDataManager.Instance.equipmentDatabase.GetEquipment(this.savedEquipment);

        this.icon.sprite = equipment.equipmentSprite;
        this.equipmentNameText.text = equipment.equipmentName;
        // Blue when the item has no legendary bonuses, magenta when it has at least one.
        if (this.savedEquipment.legendaryStatBonuses.Count == 0)
        {
            equipmentNameText.color = new Color32(0, 128, 255, 255);
        }
        else if (this.savedEquipment.legendaryStatBonuses.Count > 0)
        {
            equipmentNameText.color = new Color32(255, 0, 255, 255);
        }
        this.tierText.text = ((LocalizedString)"equipment_shop_menu_tier").ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());
        this.normalStatText.text = GameContants.GetStatString(equipment.GetNormalStats());

        string enchantedStatBonusString = GameContants.GetStatString(equipment.GetEnchantedBonusList());
        // The line is hidden when there is no bonus text to show.
        this.enchantedStatText.gameObject.SetActive(enchantedStatBonusString.Length > 0);
        this.enchantedStatText.text = enchantedStatBonusString;

        string legendaryStatBonusString = GameContants.GetStatString(equipment.GetLegendaryBonusList());
        this.legendaryStatText.gameObject.SetActive(legendaryStatBonusString.Length > 0);
        this.legendaryStatText.text = legendaryStatBonusString;

        // Stored so that GetSellBackPrice returns the same price the sell label shows.
        this.sellBackPrice = equipment.GetSellPrice();
        this.sellText.text = ((LocalizedString)"equipment_shop_menu_sell").ToString().Replace("{SELL_PRICE}", GameContants.NumberToString(this.sellBackPrice));

        updateHeight = true;
    }

    /// <summary>
    /// Mysterious chest items hide both the sell row and the new-bonus row, so the panel only
    /// displays the item.
    /// </summary>
    public void ShowFromMysteriousChest(SavedInventory.SavedEquipment savedEquipment, int rank)
    {
        this.fromMysteriousChest = true;

        this.savedEquipment = savedEquipment;

        // The buttons' parent objects are switched, so each whole row appears or disappears, not
        // just the button.
        this.sellButton.transform.parent.gameObject.SetActive(false);
        this.newBonusButton.transform.parent.gameObject.SetActive(false);

        this.UpdateData();

      
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-50, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {

        });
    }

    public void ShowFromLegendaryChest(SavedInventory.SavedEquipment savedEquipment)
    {
        this.fromMysteriousChest = false;

        this.savedEquipment = savedEquipment;
        
        // The reroll price is written into the label before that row is made visible.
        this.newBonusText.text = ((LocalizedString)"equipment_shop_menu_random_new_stats").ToString().Replace("{NEW_BONUS_PRICE}", GameContants.Values.RANDOM_NEW_STATS_PRICE.ToString());

        this.sellButton.transform.parent.gameObject.SetActive(false);
        this.newBonusButton.transform.parent.gameObject.SetActive(true);

        this.UpdateData();


        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-50, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {

        });
    }

    public void Hide()
    {
        // Deactivates only after the slide ends, so the getters keep returning the last item until
        // the next Show.
        this.panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
