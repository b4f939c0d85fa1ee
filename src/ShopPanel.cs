/*
 * Lists the normal equipment of one category in 16-slot pages and routes the player into the buy,
 * mysterious chest, legendary chest and reroll flows. Init must run first to wire the slot
 * buttons. Show(key) then reloads the lists from the database, resets to page 0 and slides the
 * panel up. Each sub-panel opens by calling Hide(true), which keeps this panel active but
 * off-screen, and closes by calling Show again, so the list is rebuilt on every return. The
 * selected item is held between ShowEquipmentPanel and Buy.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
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

	/// <summary>
	/// Parallel lists filled by Init: entry i in each one comes from child i of slotPanel.
	/// </summary>
	private List<Image> slotIcons;
	private List<Button> slots;

	private List<Equipment> equipments;
	private List<Equipment> legendaryEquipments;
	/// <summary>
	/// Category passed to Show; every close path reuses it to rebuild the same list.
	/// </summary>
	private string equipmentKey;

	/// <summary>
	/// Zero-based page, shown to the player as currentPage + 1.
	/// </summary>
	private int currentPage;
	private int maxPage;

	private int partySlotIndex;

	/// <summary>
	/// Set by ShowEquipmentPanel and read by Buy, so Buy must follow a slot click.
	/// </summary>
	private Equipment currentSelectedEquipment;

	public void Init()
	{
		currentPage = 0;
		slotIcons = new List<Image>();
		slots = new List<Button>();
		// Every child of slotPanel needs its own Button and a child named Icon with an Image, or
		// Find or GetComponent fails for that slot.
		for (int i = 0; i != slotPanel.childCount; i++)
		{
			Transform child = slotPanel.GetChild(i);

			Image icon = child.Find("Icon").GetComponent<Image>();
			slotIcons.Add(icon);

			// Copy of the loop variable, so each listener captures its own slot number instead of
			// the final value of i.
			int index = i;
			Button slotBtn = child.GetComponent<Button>();
			// Clears earlier listeners so that calling Init again does not stack duplicate
			// handlers.
			slotBtn.onClick.RemoveAllListeners();
			slotBtn.onClick.AddListener(() => {
				ShowEquipmentPanel(index);
			});
			slots.Add(slotBtn);
		}

		mysteriousChestListPanel.Init();
	}

	public void Show(string equipmentKey)
	{
		this.equipmentKey = equipmentKey;

		UpdateData();

		gameObject.SetActive(true);
		closeButton.gameObject.SetActive(true);
		// Slides to y = -30 with pixel snapping; the object is activated first so it is live while
		// it moves.
		panel.DOAnchorPosY(-30f, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	/// <summary>
	/// Slides down to y = -880 and only then applies the active state. Hide(true) leaves the panel
	/// active but off-screen so a sub-panel can take its place, while Hide(false) deactivates it.
	/// </summary>
	public void Hide(bool active)
	{
		panel.DOAnchorPosY(-880f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
			gameObject.SetActive(active);
		});
	}

	public void ShowMysteriousChestPanel()
	{
		Hide(true);
		mysteriousChestPanel.Show(equipmentKey, false);
	}

	public void CloseMysteriousChestPanel()
	{
		Show(equipmentKey);
		mysteriousChestPanel.Hide();
	}

    public void ShowMysteriousChestListPanel()
	{
		Hide(true);
		mysteriousChestListPanel.Show();
	}

    public void CloseMysteriousChestListPanel()
	{
		Show(equipmentKey);
		mysteriousChestListPanel.Hide();
	}

	public void ShowLegendaryChestPanel()
	{
		Hide(true);
		legendaryChestPanel.Show(equipmentKey);
	}

	public void CloseLegendaryChestPanel()
	{
		legendaryChestPanel.Hide();
		Show(equipmentKey);
	}

	/// <summary>
	/// Reloads both lists for the current key and derives the page count at 16 per page. Example:
	/// 35 items give 35 / 16 = 2, and 35 % 32 = 3 &gt; 0 raises it to 3. 32 items give 2 with no
	/// remainder. 10 items give 0, and the else branch lifts that to 1.
	/// </summary>
	private void UpdateData()
	{
		EquipmentDatabase database = GameDataManager.Instance.equipmentDatabase;
		EquipmentList equipmentList = database.GetWeaponByType(equipmentKey);
		equipments = equipmentList.GetAllNormalEquipment();
		legendaryEquipments = equipmentList.GetAllLegendaryEquipment();

		maxPage = 0;
		if (equipments.Count > 0)
		{
			maxPage = equipments.Count / 16;
		}

		if (maxPage > 0)
        {
			if (equipments.Count % (maxPage * 16) > 0)
            {
				maxPage++;
			}
		}else
        {
			maxPage++;
        }

		// Always returns to the first page, so a player coming back from a sub-panel starts again
		// at page 1.
		currentPage = 0;
		UpdatePageText();

		equipmentText.text = equipmentKey;

		UpdatePageButton();

		UpdateSlot();
	}

	/// <summary>
	/// With maxPage 3, next is enabled on pages 0 and 1 and previous is enabled on pages 1 and 2.
	/// </summary>
	public void UpdatePageButton()
	{
		nextButton.interactable = (currentPage < maxPage - 1);
		previousButton.interactable = (currentPage > 0);
	}

	/// <summary>
	/// Shows slots for the items from 16 * currentPage onward and hides the rest. Example: with 35
	/// items, page 2 starts at 32, so slots 0 to 2 are shown and all others are hidden. The page
	/// size 16 used here, in UpdateData and in GetStartIndex must equal the number of slot
	/// children.
	/// </summary>
	public void UpdateSlot()
	{
		int startEquipIndex = 16 * currentPage;
		for (int i = 0; i != slotIcons.Count; i++)
		{
			int index = i + startEquipIndex;
			if (index < equipments.Count)
            {
				Equipment equipment = equipments[index];
				slotIcons[i].sprite = equipment.equipmentSprite;
				slots[i].gameObject.SetActive(true);
			}else
            {
				slots[i].gameObject.SetActive(false);
			}
		}
	}

	private void UpdatePageText()
	{
		pageText.text = string.Format("{0}/{1}", currentPage + 1, maxPage);
	}

	public void NextPage()
	{
		currentPage++;

		UpdatePageText();

		UpdatePageButton();

		UpdateSlot();
	}

	public void PreviousPage()
	{
		currentPage--;

		Debug.Log("PreviousPage: " + currentPage);

		UpdatePageText();

		UpdatePageButton();

		UpdateSlot();
	}

	public void SetEnabledCloseButton(bool enable)
	{
		closeButton.interactable = enable;
	}

	/// <summary>
	/// Turns the on-page slot number into a list index with the same 16-per-page offset that
	/// UpdateSlot used, so slot 3 on page 1 picks item 19.
	/// </summary>
	public void ShowEquipmentPanel(int index)
	{
		Hide(true);

		int startIndex = GetStartIndex();
		int currentIndex = startIndex + index;
		currentSelectedEquipment = equipments[currentIndex];
		// The close callback is registered before showing, so closing the detail view brings this
		// panel back.
		equipmentShopDetailPanel.SetCloseButtonCallback(HideEquipmentDetailPanel);
		equipmentShopDetailPanel.ShowWithBuyButton(currentSelectedEquipment);
	}

	private void HideEquipmentDetailPanel()
	{
		Show(equipmentKey);
		equipmentShopDetailPanel.Hide();
	}

	public void CloseChestEquipmentDetailPanel()
	{
		Show(equipmentKey);
		chestEquipmentDetailPanel.Hide();
	}

	private int GetStartIndex()
	{
		return 16 * currentPage;
	}

	/// <summary>
	/// Spends the price of currentSelectedEquipment and adds the item to the saved inventory. It
	/// then closes the detail panel and rebuilds this list.
	/// </summary>
	public void Buy()
	{
		// reduce gold
		GameDataManager.Instance.GetNewSavedGame().ModifyGold(-currentSelectedEquipment.GetPrice());

		// save data
		GameDataManager.Instance.GetSavedInventory().InsertToInventory(currentSelectedEquipment);

		// reset data and panel
		equipmentShopDetailPanel.Hide();
		Show(equipmentKey);

		Debug.Log("Buy: " + currentSelectedEquipment.equipmentKey);
	}

	/// <summary>
	/// Reads the rank and gold price from the chest panel, charges the gold and updates the gold
	/// display on PartyScreen. The chest result is drawn from the normal equipment list loaded by
	/// the last UpdateData and shown in the chest detail panel.
	/// </summary>
	public void OpenMysteriousChest()
	{
		int rank = mysteriousChestPanel.GetCurrentRank();
		long goldPrice = mysteriousChestPanel.GetGoldPrice();

		// Reduce gold
		GameDataManager.Instance.GetNewSavedGame().ModifyGold(-goldPrice);
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();


		// Save data
		SavedInventory.SavedEquipment savedEquipment = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromMysteriousChest(equipments, rank);

		// Turn off mysterious chest panel
		mysteriousChestPanel.Hide();

		// Turn on chest equipment detail panel
		chestEquipmentDetailPanel.ShowFromMysteriousChest(savedEquipment, rank);
	}

	/// <summary>
	/// Removes the item shown in the chest detail panel from the inventory and credits its
	/// sell-back price. It then refreshes the gold display and returns to this list.
	/// </summary>
	public void SellEnchantedEquipment()
	{
		SavedInventory.SavedEquipment savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment();

		GameDataManager.Instance.GetSavedInventory().RemoveEquipment(savedEquipment);

		int addGold = chestEquipmentDetailPanel.GetSellBackPrice();

		GameDataManager.Instance.GetNewSavedGame().ModifyGold(addGold);
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();

		CloseChestEquipmentDetailPanel();
	}

	/// <summary>
	/// Reloads both lists for the current key, draws a legendary item into the inventory and shows
	/// it in the chest detail panel.
	/// </summary>
	public void OpenLegendaryChestPanel()
	{
		EquipmentDatabase database = GameDataManager.Instance.equipmentDatabase;
		EquipmentList equipmentList = database.GetWeaponByType(equipmentKey);
		equipments = equipmentList.GetAllNormalEquipment();
		legendaryEquipments = equipmentList.GetAllLegendaryEquipment();

		SavedInventory.SavedEquipment savedEquipment = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromLegendaryChest(legendaryEquipments);

		legendaryChestPanel.Hide();

		chestEquipmentDetailPanel.ShowFromLegendaryChest(savedEquipment);
	}

	/// <summary>
	/// Rerolls the bonuses of the shown item and hides the detail panel. It reshows the new result
	/// after PANEL_MOVE_DOWN_TIME, so the slide-down finishes before the slide-up starts.
	/// </summary>
	public void RandomNewBonus()
	{
		SavedInventory.SavedEquipment savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment();
		savedEquipment = GameDataManager.Instance.GetSavedInventory().RandomNewBonuses(savedEquipment);

		chestEquipmentDetailPanel.Hide();

		Sequence sequence = DOTween.Sequence();

		sequence.AppendCallback(() => {
			chestEquipmentDetailPanel.ShowFromLegendaryChest(savedEquipment);
		});

		sequence.SetDelay(GameContants.Values.PANEL_MOVE_DOWN_TIME);
		sequence.Play();
	}

	/// <summary>
	/// Returns to whichever chest the shown item came from, as reported by the detail panel.
	/// </summary>
	public void OpenChestAgain() 
	{
		chestEquipmentDetailPanel.Hide();

		if (chestEquipmentDetailPanel.IsFromMysteriousChest())
        {
			ShowMysteriousChestPanel();
		}else
        {
			ShowLegendaryChestPanel();
		}
	}
}
