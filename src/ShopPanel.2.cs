using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Shop for one equipment key, shown in pages of 16 slots, which also routes to the chest panels
/// and their result panel.
/// </summary>
public class ShopPanel : MonoBehaviour {
    public RectTransform panel;
    public Transform slotPanel;
    public Button closeButton;
    public Text equipmentText;
    public Text pageText;
    public Button nextButton;
    public Button previousButton;
    public EquipmentShopDetailPanel equipmentShopDetailPanel;
    public ChestEquipmentShopDetailPanel chestEquipmentDetailPanel;
    public MysteriousChestPanel mysteriousChestPanel;
    public MysteriousChestListPanel mysteriousChestListPanel;
    public LegendaryChestPanel legendaryChestPanel;

    private List<Image> slotIcons;
    private List<Button> slots;
    private List<Equipment> equipments;
    private List<Equipment> legendaryEquipments;    
    private string equipmentKey;
    private int currentPage;
    private int maxPage;
    private int partySlotIndex;
    private Equipment currentSelectedEquipment;

    public void Init() {
        currentPage = 0;
        slotIcons = new List<Image> ();
        slots = new List<Button> ();
        for (int i = 0; i != slotPanel.childCount; ++i) {
            var tr = slotPanel.GetChild (i);
            var icon = tr.Find ("Icon").GetComponent<Image> ();
            slotIcons.Add (icon);
            // A copy of the loop index is captured so each button opens its own slot.
            int index = i;
            var button = tr.GetComponent<Button> ();
            button.onClick.RemoveAllListeners ();
            button.onClick.AddListener (() => {
                this.ShowEquipmentPanel(index);
            });
            slots.Add(button);
        }

        mysteriousChestListPanel.Init();
    }

    public void Show(string equipmentKey) {        
        this.equipmentKey = equipmentKey;
        UpdateData ();
        gameObject.SetActive (true);
        closeButton.gameObject.SetActive(true);
        panel.DOAnchorPosY (-30, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide(bool active) {
        panel.DOAnchorPosY (-880, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(active);
        });
    }

    public void ShowMysteriousChestPanel() {
        Hide(true);
        mysteriousChestPanel.Show(equipmentKey, false);
    }

    public void CloseMysteriousChestPanel() {
        Show(equipmentKey);
        mysteriousChestPanel.Hide();
    }

    public void ShowMysteriousChestListPanel() {
        Hide(true);
        mysteriousChestListPanel.Show();
    }

    public void CloseMysteriousChestListPanel() {
        Show(equipmentKey);
        mysteriousChestListPanel.Hide();
    }

    public void ShowLegendaryChestPanel() {
        Hide(true);
        legendaryChestPanel.Show(equipmentKey);
    }

    public void CloseLegendaryChestPanel() {
        legendaryChestPanel.Hide();
        Show(equipmentKey);
    }

    private void UpdateData() {
        var equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
        var squipmentList = equipmentDatabase.GetWeaponByType(equipmentKey);
        equipments = squipmentList.GetAllNormalEquipment();
        legendaryEquipments = squipmentList.GetAllLegendaryEquipment();
        if (equipments.Count > 0) {            
            // The page count is worked out as in the inventory panel. For example 16 items gives 1
            // page and 17 gives 2; maxPage is not reset, so an empty list adds one to the old
            // value.
            maxPage = equipments.Count / 16;
        }
        if (maxPage > 0) {            
            if (equipments.Count % (maxPage * 16) > 0) {
                maxPage += 1;
            }
        } else {            
            maxPage += 1;
        }
        // The shop always reopens on the first page after a list rebuild.
        currentPage = 0;
        UpdatePageText();

        equipmentText.text = equipmentKey;

        UpdatePageButton();
        UpdateSlot ();
    }

    public void UpdatePageButton() {
        nextButton.interactable = currentPage < maxPage - 1;
        previousButton.interactable = currentPage > 0;
    }

    public void UpdateSlot() {
        int startIndex = 16 * currentPage;
        // Slots past the end of the equipment list are hidden, so a short last page shows fewer
        // items.
        for (int i = 0; i != slotIcons.Count; ++i) {
            int index = i + startIndex;
            if (index < equipments.Count) {
                var equipment = equipments[index];
                slotIcons[i].sprite = equipment.equipmentSprite;

                slots[i].gameObject.SetActive(true);
            } else {
                slots[i].gameObject.SetActive(false);
            }
        }
    }

    private void UpdatePageText() {
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);
    }

    public void NextPage() {
        currentPage++;
        UpdatePageText();
        UpdatePageButton();
        UpdateSlot();
    }

    public void PreviousPage() {
        currentPage--;
        Debug.Log("PreviousPage: " + currentPage);
        UpdatePageText();
        UpdatePageButton();
        UpdateSlot();
    }

    public void SetEnabledCloseButton(bool enable) {
        closeButton.interactable = enable;
    }

    public void ShowEquipmentPanel(int index) {
        Hide(true);
        int startIndex = GetStartIndex();
        int inventoryIndex = startIndex + index;
        // The selection is kept for Buy; it points into the list from the last UpdateData.
        currentSelectedEquipment = equipments[inventoryIndex];
        equipmentShopDetailPanel.SetCloseButtonCallback( HideEquipmentDetailPanel);
        equipmentShopDetailPanel.ShowWithBuyButton(currentSelectedEquipment);
    }

    private void HideEquipmentDetailPanel()
    {
        Show(equipmentKey);
        equipmentShopDetailPanel.Hide();
    }

    public void CloseChestEquipmentDetailPanel() {
        Show(equipmentKey);
        chestEquipmentDetailPanel.Hide();
    }

    private int GetStartIndex() {
        return 16 * currentPage;
    }

    public void Buy() {        
        // Gold is taken with no balance check here, so any check has to happen before Buy is
        // called.
        GameDataManager.Instance.GetNewSavedGame().ModifyGold(-currentSelectedEquipment.GetPrice());        
        GameDataManager.Instance.GetSavedInventory().InsertToInventory(currentSelectedEquipment);
        equipmentShopDetailPanel.Hide();
        // Show rebuilds the list and sends the view back to page 1.
        Show(equipmentKey);
        Debug.Log("Buy: " + currentSelectedEquipment.equipmentKey);
    }    

    public void OpenMysteriousChest() {
        var currentRank = mysteriousChestPanel.GetCurrentRank();
        var goldPrice = mysteriousChestPanel.GetGoldPrice();
        // The chest's gold is charged here with no balance check, and the gold text is refreshed
        // right after.
        GameDataManager.Instance.GetNewSavedGame().ModifyGold(-goldPrice);
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
        // The roll uses the normal equipment list for the current key, filled in the last
        // UpdateData.
        var savedEquipment = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromMysteriousChest(equipments, currentRank);
        mysteriousChestPanel.Hide();
        chestEquipmentDetailPanel.ShowFromMysteriousChest(savedEquipment, currentRank);
    }

    public void SellEnchantedEquipment() {
        var savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment();
        // The item is removed before the gold is credited; the sell price is read from the detail
        // panel.
        GameDataManager.Instance.GetSavedInventory().RemoveEquipment(savedEquipment);
        var sellBackPrice = chestEquipmentDetailPanel.GetSellBackPrice();
        GameDataManager.Instance.GetNewSavedGame().ModifyGold(sellBackPrice);
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
        CloseChestEquipmentDetailPanel();
    }

    public void OpenLegendaryChestPanel() {
        var equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
        var squipmentList = equipmentDatabase.GetWeaponByType(equipmentKey);
        // The lists are rebuilt here so the legendary roll uses the current key even if UpdateData
        // has not run since it changed.
        equipments = squipmentList.GetAllNormalEquipment();
        legendaryEquipments = squipmentList.GetAllLegendaryEquipment();
        var savedEquipment = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromLegendaryChest(legendaryEquipments);
        legendaryChestPanel.Hide();
        chestEquipmentDetailPanel.ShowFromLegendaryChest(savedEquipment);
    }

    public void RandomNewBonus() {
        var savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment();
        // The rerolled result replaces the local reference, so the delayed callback shows the new
        // bonuses.
        savedEquipment = GameDataManager.Instance.GetSavedInventory().RandomNewBonuses(savedEquipment);
        chestEquipmentDetailPanel.Hide();

        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
        {
            chestEquipmentDetailPanel.ShowFromLegendaryChest(savedEquipment);
        }).SetDelay(GameContants.Values.PANEL_MOVE_DOWN_TIME).Play();
    }

    public void OpenChestAgain() {
        chestEquipmentDetailPanel.Hide();
        // The chest panel that reopens is picked by the source the detail panel recorded.
        if (chestEquipmentDetailPanel.IsFromMysteriousChest()) {
            ShowMysteriousChestPanel();
        } else {
            ShowLegendaryChestPanel();
        }
    }
}
