/*
 * Coordinates the equipment shop's main panel with its shop, inventory, chest and chest-result
 * detail panels. Opening a sub-panel slides the main panel down, and closing one slides it back.
 * Choosing an equipment type stores its key, which later chest purchases use to pick the equipment
 * list. A chest purchase takes gems or gold, inserts a random item into the saved inventory and
 * shows it in the detail panel. From there the item can be sold back, rerolled for gems, or left
 * while another chest is opened.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class EquipmentShopPanel : MonoBehaviour {

	public RectTransform panel;

	public ShopPanel shopPanel;
	public ShopInventoryPanel shopInventoryPanel;
	public ChestPanel chestPanel;
	public ChestEquipmentShopDetailPanel chestEquipmentDetailPanel;

	/// <summary>
	/// Set by ShowShopPanel; the chest and reroll methods read it, so a type must be chosen before
	/// they run.
	/// </summary>
	private string currentSelectedEquipmentKey;

	public void Init() {
		shopPanel.Init();
		shopInventoryPanel.Init();
	}

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound();
		gameObject.SetActive(true);
		panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	/// <summary>
	/// The panel always slides to -1550; the flag decides whether the object stays active once the
	/// slide ends.
	/// </summary>
	public void Hide(bool active) {
		panel.DOAnchorPosY(-1550, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(delegate {
			gameObject.SetActive(active);
		});
	}

    public void ShowShopPanel(string equipmentKey) {
		currentSelectedEquipmentKey = equipmentKey;

        chestPanel.Show(equipmentKey);
		Hide(true);
	}

	public void HideShopPanel() {
        chestPanel.Hide();
		Show();
	}

	public void ShowInventoryPanel() {
		shopInventoryPanel.Show();
		Hide(true);
	}

	public void HideInventoryPanel() {
		shopInventoryPanel.Hide(false);
		Show();
	}

	public void CloseChestEquipmentDetailPanel() {
		chestPanel.Show();
		chestEquipmentDetailPanel.Hide();
	}

	/// <summary>
	/// The gem path checks the balance and opens the gem shop without charging if it falls short.
	/// The gold path deducts the chest's gold price and refreshes the gold display.
	/// </summary>
	public void OpenMysteriousChest(bool isUsingGold) {
		NewSavedGame currentSavedGame = GameDataManager.Instance.GetNewSavedGame();
		if (!isUsingGold) {
			int priceInGem = chestPanel.GetMysteriousChestGemPrice();
			if (currentSavedGame.GetGem() < priceInGem) {
				GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle();
				return;
			} else {
				currentSavedGame.ModifyGem(-priceInGem);
				GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem();
			}
		} else {
			long priceInGold = chestPanel.GetMysteriousChestGoldPrice();
			currentSavedGame.ModifyGold(-priceInGold);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
		}

		SoundManager.Instance.Play("Magic_Game_Treasure_3");
		
		EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;

        EquipmentList equipmentList = equipmentDatabase.GetWeaponByType(currentSelectedEquipmentKey);
        List<Equipment> allNormalEquipment = equipmentList.GetAllNormalEquipment();

		// Rings are keyed by the Ring subtype value and use the current universe as their rank.
		// Other types use the chest panel's current rank.
		bool isRing = currentSelectedEquipmentKey.Equals(GameContants.EquipmentSubType.Ring.Value);
		int newChestRank = isRing ? GameDataManager.Instance.GetNewSavedGame().currentUniverse : chestPanel.GetCurrentMysteriousChestRank();

		SavedInventory.SavedEquipment insertedEquipment = isRing ? GameDataManager.Instance.GetSavedInventory().InsertRingToInventoryFromMysteriousChest(allNormalEquipment, newChestRank)
			: GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromMysteriousChest(allNormalEquipment, newChestRank);

		chestPanel.Hide();
		chestEquipmentDetailPanel.ShowFromMysteriousChest(insertedEquipment, newChestRank);

		AnalyticHelper.TrackPurchaseMysteriousChest(currentSelectedEquipmentKey, insertedEquipment.equipmentRank, isUsingGold);
	}
	
	/// <summary>
	/// Sells whichever entry the detail panel currently holds for its sell-back price, then returns
	/// to the chest panel.
	/// </summary>
	public void SellEnchantedEquipment(){
		SoundManager.Instance.Play("sell_buy_item");
		SavedInventory.SavedEquipment equipment = chestEquipmentDetailPanel.GetSavedEquipment();

		GameDataManager.Instance.GetSavedInventory().RemoveEquipment(equipment);

		int sellPrice = chestEquipmentDetailPanel.GetSellBackPrice();
		GameDataManager.Instance.GetNewSavedGame().ModifyGold(sellPrice);

		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();

		chestPanel.Show();
		chestEquipmentDetailPanel.Hide();
	}

	/// <summary>
	/// Charges LEGENDARY_CHEST_PRICE gems only when the balance covers it; otherwise only the gem
	/// shop opens and nothing else changes.
	/// </summary>
	public void OpenLegendaryChestPanel() {
        long currentGem = GameDataManager.Instance.GetNewSavedGame().GetGem();
		if(currentGem >= GameContants.Values.LEGENDARY_CHEST_PRICE) {
			GameDataManager.Instance.GetNewSavedGame().ModifyGem(-GameContants.Values.LEGENDARY_CHEST_PRICE);
            GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem();

			SoundManager.Instance.Play("Magic_Game_Treasure_3");
            
            EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;

            EquipmentList equipmentList = equipmentDatabase.GetWeaponByType(currentSelectedEquipmentKey);
            List<Equipment> allLegendaryEquipment = equipmentList.GetAllLegendaryEquipment();

			SavedInventory.SavedEquipment insertedEquipment = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromLegendaryChest(allLegendaryEquipment);

			chestPanel.Hide();
			chestEquipmentDetailPanel.ShowFromLegendaryChest(insertedEquipment);
			AnalyticHelper.TrackPurchaseLegendaryChest(currentSelectedEquipmentKey, insertedEquipment.equipmentRank);
		} else {
            GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle();
		}
	}

	/// <summary>
	/// A reroll removes the shown entry from the inventory, and RandomNewBonuses returns the entry
	/// that is then shown and tracked.
	/// </summary>
	public void RandomNewBonus() {
        long currentGem = GameDataManager.Instance.GetNewSavedGame().GetGem();

        if(currentGem >= GameContants.Values.RANDOM_NEW_STATS_PRICE) {
			GameDataManager.Instance.GetNewSavedGame().ModifyGem(-GameContants.Values.RANDOM_NEW_STATS_PRICE);
            GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem();

			SoundManager.Instance.Play("Magic_Game_Treasure_3");
            
			SavedInventory.SavedEquipment equipment = chestEquipmentDetailPanel.GetSavedEquipment();

			SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
			savedInventory.RemoveEquipment(equipment);

			equipment = savedInventory.RandomNewBonuses(equipment);

			chestEquipmentDetailPanel.Hide();

			// The re-show waits PANEL_MOVE_DOWN_TIME, so the detail panel's hide slide has had
			// time to finish before it is shown again.
			Sequence seq = DOTween.Sequence();
			seq.AppendCallback(delegate {
				chestEquipmentDetailPanel.ShowFromLegendaryChest(equipment);
			});

			seq.SetDelay(GameContants.Values.PANEL_MOVE_DOWN_TIME);
			seq.Play();

			AnalyticHelper.TrackRandomNewStatsForLegendaryWeapon(currentSelectedEquipmentKey, equipment.equipmentRank);
		} else {
            GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle();
		}
    }

	/// <summary>
	/// Leaves the opened item in the inventory and returns to the chest panel for another purchase.
	/// </summary>
	public void OpenChestAgain() {
		chestEquipmentDetailPanel.Hide();
		chestPanel.Show();
	}
}
