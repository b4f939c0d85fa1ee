using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipmentShopDetailPanel : MonoBehaviour
{
    public RectTransform panel;
    public Image icon;
    public Button closeButton;
    public Text equipmentNameText;
    public Text tierText;
    public Text normalStatText;
    public Text enchantedStatText;
    public Text legendaryStatText;
    public Button buyButton;
    public Text buyText;
    public Button sellButton;
    public Image goldIcon;
    public Text sellText;
    public List<RectTransform> childs;

    protected bool updateHeight;
    protected string equipmentKey;
    protected string equipmentType;
    protected Equipment equipment;
    private int inventoryIndex;
    private SavedInventory.SavedEquipment savedEquipment;
    private UnityAction closeButtonCallback;    

    public void SetCloseButtonCallback(UnityAction callback)
    {
        // Listeners are cleared before new ones are added, so repeated calls never stack
        // callbacks.
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(callback);

        sellButton.onClick.RemoveAllListeners();
        // Sell is added before the callback, so the sale is done before the close callback runs.
        sellButton.onClick.AddListener(Sell);
        sellButton.onClick.AddListener(callback);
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

    protected void UpdateData()
    {
        icon.sprite = equipment.equipmentSprite;
        LocalizedString tierLocalizedString = "equipment_shop_menu_tier";
        tierText.text = tierLocalizedString.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());
        equipmentNameText.text = equipment.equipmentName;
        // A null saved item means a shop item, which is shown without bonuses and with the blue
        // name.
        if (savedEquipment == null || savedEquipment.legendaryStatBonuses.Count == 0)
        {
            equipmentNameText.color = new Color32(0, 128, 255, 255);
        }
        else if (savedEquipment.legendaryStatBonuses.Count > 0)
        {
            equipmentNameText.color = new Color32(255, 0, 255, 255);
        }

        normalStatText.text = GameContants.GetStatString(equipment.GetNormalStats());
        // The bonus rows are hidden first so no text is left over from a previously shown item.
        enchantedStatText.gameObject.SetActive(false);
        legendaryStatText.gameObject.SetActive(false);
        if (savedEquipment != null)
        {
            string enchantedText = GameContants.GetStatString(savedEquipment.enchantedStatBonuses);
            enchantedStatText.gameObject.SetActive(enchantedText.Length > 0);
            enchantedStatText.text = enchantedText;

            string legendaryText = GameContants.GetStatString(savedEquipment.legendaryStatBonuses);
            legendaryStatText.gameObject.SetActive(legendaryText.Length > 0);
            legendaryStatText.text = legendaryText;
        }
        updateHeight = true;
    }

    void UpdateSellButton()
    {
        // An equipped item cannot be sold; in that case the label shows the "being used" text and
        // the gold icon is hidden.
        sellButton.interactable = savedEquipment.isEquiped == false;
        sellButton.gameObject.transform.parent.gameObject.SetActive(true);
        buyButton.gameObject.transform.parent.gameObject.SetActive(false);
        goldIcon.gameObject.SetActive(savedEquipment.isEquiped == false);

        if (savedEquipment.isEquiped == false)
        {
            LocalizedString sellLocalizedString = "equipment_shop_menu_sell";
            sellText.text = sellLocalizedString.ToString().Replace("{SELL_PRICE}", GameContants.NumberToString(equipment.GetSellPrice()));
        }
        else
        {
            LocalizedString equipBeingUsedLocalizedString = "equipment_shop_menu_equipment_being_used";
            sellText.text = equipBeingUsedLocalizedString.ToString();
        }
    }

    public virtual void ShowWithBuyButton(Equipment equipment)
    {
        this.equipment = equipment;
        sellButton.gameObject.transform.parent.gameObject.SetActive(false);
        buyButton.gameObject.transform.parent.gameObject.SetActive(true);
        // The buy label is a fixed English format string rather than a localized one.
        buyText.text = string.Format("Buy - {0}", GameContants.NumberToString(equipment.GetPrice()));
        // Buying is enabled only when current gold is at least the price.
        buyButton.interactable = GameDataManager.Instance.GetNewSavedGame().GetGold() >= equipment.GetPrice();
        UpdateData();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public virtual void ShowWithSellButton(int inventoryIndex)
    {
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        List<SavedInventory.SavedEquipment> inventory = savedInventory.inventory;
        // inventoryIndex must be a valid index into the saved inventory list.
        savedEquipment = inventory[inventoryIndex];

        EquipmentDatabase database = GameDataManager.Instance.equipmentDatabase;
        equipment = database.GetEquipment(savedEquipment);

        // UpdateSellButton reads equipment for the price, so equipment must be assigned before it
        // is called.
        UpdateSellButton();
        UpdateData();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public virtual void Hide()
    {
        // Clearing the saved item sends the next ShowWithBuyButton through the shop path that has
        // no bonuses.
        savedEquipment = null;
        equipment = null;
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void Sell()
    {
        // Sell reads equipment and savedEquipment, so it must run before the close callback calls
        // Hide, which sets both to null.
        GameDataManager.Instance.GetSavedInventory().RemoveEquipment(savedEquipment);
        int sellPrice = equipment.GetSellPrice();
        GameDataManager.Instance.GetNewSavedGame().ModifyGold(sellPrice);
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
    }
}
