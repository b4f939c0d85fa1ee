/*
 * Shows the saved inventory as a paged grid of 16 slots, each with a background chosen by rarity,
 * a tier label and an icon. Init must run once first to collect the slot components from slotPanel
 * and bind each slot's click to its grid position; Show then counts pages, clamps the current page
 * and draws it. Clicking a slot maps it to an inventory index, opens the detail panel with a sell
 * button and slides this panel away. Closing the detail panel calls Show again, so the grid is
 * redrawn from the saved inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;

public class ShopInventoryPanel : MonoBehaviour {

    public RectTransform mainPanel;
    public Transform slotPanel;
    public Button closeButton;	
    public Text pageText;
    public Button nextButton;
    public Button previousButton;
    public EquipmentShopDetailPanel equipmentShopDetailPanel;
    public Sprite normalSlotBackground;
    public Sprite enchatedSlotBackground;
    public Sprite legendarySlotBackground;

    private List<InventorySlot> inventorySlots;
    private int currentPage;
    private int maxPage;

    public void Init() {      
        currentPage = 0;
        inventorySlots = new List<InventorySlot> ();
        // Slots are taken in child order, so child i is grid position i.
        for (int i = 0; i != slotPanel.childCount; ++i) {
            var slotTransform = slotPanel.GetChild (i);
            var inventorySlot = slotTransform.GetComponent<InventorySlot> ();
            inventorySlots.Add(inventorySlot);
            // A copy of i is captured because the lambda would otherwise see the loop variable's
            // final value.
            int index = i;
            inventorySlot.slotButton.onClick.RemoveAllListeners ();
            inventorySlot.slotButton.onClick.AddListener (() => {
                this.ShowEquipmentPanel(index);
            });
        }
    }

    public void Show () {        
        var savedInventory = GameDataManager.Instance.GetSavedInventory();
        var inventory = savedInventory.inventory;
        Debug.Log("inventory: " + inventory.Count);
        maxPage = 0;
        // The page count is the ceiling of Count/16 with a minimum of one: 0 or 10 items give 1
        // page, 16 give 1, 20 give 2 (20 % 16 = 4 adds one), and 33 give 3.
        if (inventory.Count > 0) {            
            maxPage = inventory.Count / 16;
        }
        if (maxPage > 0) {
            if (inventory.Count % (maxPage * 16) > 0) {
                maxPage += 1;
            }
        } else {
            maxPage += 1;
        }
        // currentPage is kept between openings, so the panel reopens on the last page viewed, or on
        // the last page left after a sale.
        currentPage = System.Math.Min(currentPage, maxPage - 1);
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);
        
        UpdatePageButton();
        UpdateInventory ();

        gameObject.SetActive (true);
        mainPanel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
    }
    
    public void UpdatePageButton() {
        // These flags are the only thing keeping currentPage in range, since NextPage and
        // PreviousPage do not check it themselves.
        nextButton.interactable = currentPage < maxPage - 1;
        previousButton.interactable = currentPage > 0;
    }

    public void UpdateInventory() {

        var savedInventory = GameDataManager.Instance.GetSavedInventory();
        var equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
        var inventory = savedInventory.inventory;

        // Page p shows items 16*p to 16*p+15, e.g. page index 1 shows items 16 to 31;
        // inventorySlots must hold at least 16 entries.
        int startIndex = 16 * currentPage;
        for (int i = 0; i != 16; ++i) {
            int index = i + startIndex;
            var inventorySlot = inventorySlots[i];
            if (index < inventory.Count) {
                var savedEquipment = inventory[index];
                var equipment = equipmentDatabase.GetEquipment(savedEquipment);
                // Legendary is checked first, so an item that is both legendary and enchanted gets
                // the legendary background.
                if (equipment.IsLegendary()) {
                    inventorySlot.buttonBackground.sprite = legendarySlotBackground;
                } else if (equipment.IsEnchanted()) {
                    inventorySlot.buttonBackground.sprite = enchatedSlotBackground;
                } else {
                    inventorySlot.buttonBackground.sprite = normalSlotBackground;
                }

                LocalizedString tierString = "equipment_shop_menu_tier";
                // The localized template has its {TIER_LEVEL} token replaced with the equipment's
                // rank.
                inventorySlot.tierText.text = tierString.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());
                inventorySlot.icon.sprite = equipment.equipmentSprite;

                inventorySlot.gameObject.SetActive (true);
            } else {
                // Slots past the end of the inventory are hidden, so a last page with 4 items
                // shows 4 slots.
                inventorySlot.gameObject.SetActive (false);
            }
        }
    }
    
    public void NextPage() {
        currentPage++;
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);
        UpdatePageButton();
        UpdateInventory();
    }

    public void PreviousPage() {
        currentPage--;
        Debug.Log("PreviousPage: " + currentPage);
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);
        UpdatePageButton();
        UpdateInventory();
    }    


    public void Hide(bool active) {        
        // ClearInventory is called on the equipment database every time, before the slide starts.
        GameDataManager.Instance.equipmentDatabase.ClearInventory();
        mainPanel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            // Passing true keeps the object active after it slides off screen, as happens when the
            // detail panel opens.
            gameObject.SetActive(active);
        });
    }

    public void SetEnabledCloseButton(bool enable) {
        closeButton.interactable = enable;
    }


    /// <summary>
    /// Turns a slot position into an inventory index: slot 3 on page index 1 is item 16 + 3 = 19.
    /// </summary>
    public void ShowEquipmentPanel(int index) {
        int startIndex = GetStartIndex();
        int inventoryIndex = startIndex + index;				
        Debug.Log("index: " + index + ", inventory: " + inventoryIndex);
        // The close callback is set before the detail panel opens, so closing it brings this panel
        // back.
        equipmentShopDetailPanel.SetCloseButtonCallback(HideEquipmentPanel);
        equipmentShopDetailPanel.ShowWithSellButton(inventoryIndex);
        Hide(true);
    }

    private void HideEquipmentPanel()
    {
        equipmentShopDetailPanel.Hide();
        // Show recomputes the page count and clamps the page, because the inventory may have
        // changed while the detail panel was open.
        Show();
    }    

    private int GetStartIndex() {
        return 16 * currentPage;
    }

    public void SellEquipment() {

    }
}
