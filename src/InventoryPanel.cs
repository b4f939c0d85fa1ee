/*
 * Lists the saved equipment a party member can wear for one slot type, fifteen items per page,
 * with the currently equipped item in a separate first slot. Init wires each child slot's button.
 * Show with a type picks the list from the saved inventory, works out the page count and slides
 * the panel up. UpdateInventory then fills the slots from currentPage. Slot clicks open the detail
 * panel with an equip or remove button, and Hide slides the panel down and clears the database
 * inventory. The list, page, party index and type persist between calls, so Show with a type must
 * run before the other Show overload or any paging.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour
{
    public RectTransform mainPanel;
    public Transform slotPanel;
    public Button closeButton;
    public Text equipmentTypeText;
    public Text pageText;
    public Button nextButton;
    public Button previousButton;
    public EquipmentDetailPanel equipmentDetailPanel;
    public Sprite normalSlotBackground;
    public Sprite enchatedSlotBackground;
    public Sprite legendarySlotBackground;

    /// <summary>
    /// Child slots in hierarchy order; index 0 holds the equipped item and indices 1 to 15 hold the
    /// current page.
    /// </summary>
    private List<InventorySlot> inventorySlots;
    private EquipmentDatabase equipmentDatabase;
    /// <summary>
    /// Equipment of the selected type, filled by Show and read by page offset plus slot position.
    /// </summary>
    private List<SavedInventory.SavedEquipment> savedEquipments;
    private int currentPage;
    private int maxPage;
    private int partySlotIndex;
    private string equipmentType;
    /// <summary>
    /// Attached to every slot button during Init, so it must be set before Init to have any effect.
    /// </summary>
    private UnityAction onShowEquipmentPanelListener;

    public void SetOnShowedEquipmentPanelListener(UnityAction onShowEquipmentPanelListener)
    {
        this.onShowEquipmentPanelListener = onShowEquipmentPanelListener;
    }

    public void Init()
    {
        equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
        currentPage = 0;
        inventorySlots = new List<InventorySlot>();
        // The panel needs at least sixteen children, since UpdateInventory addresses slots 0 to
        // 15.
        for (int a = 0; a != slotPanel.childCount; a++)
        {
            Transform slot = slotPanel.GetChild(a);
            InventorySlot inventorySlot = slot.GetComponent<InventorySlot>();
            inventorySlots.Add(inventorySlot);


            // Copy of the loop variable so each lambda captures its own slot index rather than the
            // final value of a.
            int index = a;

            // Clearing first keeps a repeated Init from stacking duplicate handlers.
            inventorySlot.slotButton.onClick.RemoveAllListeners();

            // The first slot shows the equipped item, so clicking it offers removal rather than
            // equipping.
            if (a == 0)
            {
                inventorySlot.slotButton.onClick.AddListener(ShowRemovePanel);
            }
            else
            {
                inventorySlot.slotButton.onClick.AddListener(() =>
                {
                    ShowEquipmentPanel(index);
                });
            }

            // Added after the slot handler, so it runs after the detail panel has been asked to
            // show.
            inventorySlot.slotButton.onClick.AddListener(onShowEquipmentPanelListener);

        }
    }

    /// <summary>
    /// The parameter only chooses the hero class; UpdateInventory and the click handlers use the
    /// partySlotIndex field, which the other overloads set.
    /// </summary>
    public void Show(int partySlotIndex)
    {
        SoundManager.Instance.PlayOpenWindowSound();

        string heroClass = GameDataManager.Instance.GetNewSavedGame().GetHeroClassFromPartyIndex(partySlotIndex);
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();

        // Weapons are filtered by the sub type tied to the hero's class; every other type uses the
        // ring list.
        if (equipmentType.Equals(GameContants.EquipmentType.Weapon.Value))
        {
            string type = GameContants.GetEquipmentTypeForHero(heroClass);
            equipmentTypeText.text = GameContants.GetLocalizedEquipmentType(type);
            savedEquipments = savedInventory.GetEquipmentListBySubType(type);
        }
        else
        {
            LocalizedString ring = "equipment_ring";
            equipmentTypeText.text = ring.ToString();
            savedEquipments = savedInventory.GetEquipmentListBySubType(GameContants.EquipmentSubType.Ring.Value);
        }

        Debug.Log("inventory: " + savedEquipments.Count);

        // Rounds the item count up to whole pages of fifteen, with at least one page: 0 or 10
        // items give 1 page, 30 give 2 (30 % 30 is 0), and 31 give 3.
        maxPage = 0;
        if (savedEquipments.Count > 0)
        {
            maxPage = savedEquipments.Count / 15;
        }

        if (maxPage > 0)
        {
            if (savedEquipments.Count % (maxPage * 15) > 0)
            {
                maxPage++;
            }
        }
        else
        {
            maxPage++;
        }

        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);

        UpdatePageButton();

        UpdateInventory();

        gameObject.SetActive(true);

        // Slides the panel into view; Hide moves it back to -1700.
        mainPanel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Show(int partySlotIndex, string equipmentType)
    {
        this.partySlotIndex = partySlotIndex;
        this.equipmentType = equipmentType;
        currentPage = 0;
        Show(partySlotIndex);
    }

    /// <summary>
    /// Re-shows the list loaded by the last type-based Show, keeping its page and type and updating
    /// only the party index; the page count uses the same rounding.
    /// </summary>
    public void Show(int partySlotIndex, PromptHeroPanel promptHeroPanel)
    {
        this.partySlotIndex = partySlotIndex;

        Debug.Log("inventory: " + savedEquipments.Count);

        maxPage = savedEquipments.Count / 15;

        if (maxPage == 0 || savedEquipments.Count % (maxPage * 15) > 0)
        {
            maxPage++;
        }

        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);

        UpdatePageButton();

        UpdateInventory();

        gameObject.SetActive(true);

        mainPanel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }




    /// <summary>
    /// With maxPage 3, next is enabled on pages 0 and 1 and previous on pages 1 and 2; the paging
    /// methods rely on this instead of checking bounds.
    /// </summary>
    public void UpdatePageButton()
    {
        nextButton.interactable = currentPage < maxPage - 1;
        previousButton.interactable = currentPage > 0;
    }

    public void UpdateInventory()
    {
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        SavedInventory.PartyMemberEquipment memberEquipment = savedInventory.GetPartyMemberEquipment(partySlotIndex);

        // An id of -1 or less means nothing is equipped for this type, which hides the first slot.
        int savedEquipmentId = memberEquipment.equipments[equipmentType];
        inventorySlots[0].slotButton.interactable = savedEquipmentId > -1;
        inventorySlots[0].gameObject.SetActive(savedEquipmentId > -1);
        if (savedEquipmentId > -1)
        {
            SavedInventory.SavedEquipment equiped = savedInventory.GetEquipment(savedEquipmentId);

            Equipment equipment = equipmentDatabase.GetEquipment(equiped);
            inventorySlots[0].icon.sprite = equipment.equipmentSprite;
            LocalizedString tier = "equipment_shop_menu_tier";
            inventorySlots[0].tierText.text = tier.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());
        }

        int startIndex = GetStartIndex();

        // Fills slots 1 to 15 from the page's start offset and hides slots past the end of the
        // list; for example, 20 items on page 1 show items 15 to 19 in slots 1 to 5.
        for (int c = 0; c != 15; c++)
        {
            int saveEquipmentIndex = c + startIndex;
            int slotIndex = c + 1;
            InventorySlot slot = inventorySlots[slotIndex];

            if (saveEquipmentIndex < savedEquipments.Count)
            {
                SavedInventory.SavedEquipment savedEquipment = savedEquipments[saveEquipmentIndex];

                Equipment equipment = equipmentDatabase.GetEquipment(savedEquipment);

                Debug.Log("slotIndex: " + slotIndex);

                // Legendary takes precedence over enchanted when choosing the background.
                if (equipment.IsLegendary())
                {
                    slot.buttonBackground.sprite = legendarySlotBackground;
                }
                else if (equipment.IsEnchanted())
                {
                    slot.buttonBackground.sprite = enchatedSlotBackground;
                }
                else
                {
                    slot.buttonBackground.sprite = normalSlotBackground;
                }

                Debug.Log("rank: " + savedEquipment.equipmentRank);

                LocalizedString tier = "equipment_shop_menu_tier";
                slot.tierText.text = tier.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());

                slot.icon.sprite = equipment.equipmentSprite;
                slot.gameObject.SetActive(true);
            }
            else
            {
                slot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Has no bound check; callers rely on the next button being disabled on the last page.
    /// </summary>
    public void NextPage()
    {
        currentPage++;
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);

        UpdatePageButton();
        UpdateInventory();
    }

    public void PreviousPage()
    {
        currentPage--;
        Debug.Log("PreviousPage: " + currentPage);
        pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);

        UpdatePageButton();
        UpdateInventory();
    }

    public void Hide(bool active)
    {
        // The object becomes active or inactive, as the argument says, only after the slide-out
        // tween completes.
        equipmentDatabase.ClearInventory();
        mainPanel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(active);
        });
    }

    public void SetEnabledCloseButton(bool enable)
    {
        closeButton.interactable = enable;
    }

    /// <summary>
    /// Maps a clicked slot back to the list by subtracting one for the equipped slot and adding the
    /// page offset, so slot 3 on page 1 reads item 15 + 3 - 1 = 17.
    /// </summary>
    public void ShowEquipmentPanel(int index)
    {
        int startIndex = GetStartIndex();
        int inventoryIndex = startIndex + index - 1;

        Debug.Log("index: " + index + ", inventory: " + inventoryIndex);
        SavedInventory.SavedEquipment savedEquipment = savedEquipments[inventoryIndex];
        equipmentDetailPanel.ShowWithEquipButton(partySlotIndex, equipmentType, savedEquipment);
    }

    /// <summary>
    /// Opens the detail panel for the item currently equipped in this type's slot, looked up by its
    /// saved id.
    /// </summary>
    public void ShowRemovePanel()
    {
        SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
        SavedInventory.PartyMemberEquipment memberEquipment = savedInventory.GetPartyMemberEquipment(partySlotIndex);

        int savedEquipmentId = memberEquipment.equipments[equipmentType];

        equipmentDetailPanel.ShowWithRemoveButton(partySlotIndex, equipmentType, savedInventory.GetEquipment(savedEquipmentId));
    }

    /// <summary>
    /// First list index on the current page; page 2 starts at 30.
    /// </summary>
    private int GetStartIndex()
    {
        return 15 * currentPage;
    }

}
