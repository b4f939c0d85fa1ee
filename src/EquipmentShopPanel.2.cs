using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Shop hub that swaps between itself, the chest panel, the inventory panel and the chest detail
/// panel by sliding panels in and out.
/// </summary>
public class EquipmentShopPanel : MonoBehaviour {

	public RectTransform panel;

	public ShopPanel shopPanel;
	public ShopInventoryPanel shopInventoryPanel;

	public ChestPanel chestPanel;

	public ChestEquipmentShopDetailPanel chestEquipmentDetailPanel;

	private string currentSelectedEquipmentKey;

	public void Init() {
		shopPanel.Init ();
		shopInventoryPanel.Init ();
	}

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound ();
		gameObject.SetActive (true);
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide(bool active) {
		// The panel slides off screen; active decides whether it stays enabled afterwards, so true
		// keeps it alive while a child panel is shown.
		panel.DOAnchorPosY (-1550, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (() => {
			gameObject.SetActive(active);
		});
	}

	/// <summary>
	/// The key is kept so later chest purchases know which equipment type to draw from.
	/// </summary>
	public void ShowShopPanel(string equipmentKey) {
		currentSelectedEquipmentKey = equipmentKey;
		chestPanel.Show (equipmentKey);

		Hide (true);
	}

	public void HideShopPanel() {
		chestPanel.Hide ();
		Show ();
	}

	public void ShowInventoryPanel() {
		shopInventoryPanel.Show ();
		Hide (true);
	}

	public void HideInventoryPanel() {
		shopInventoryPanel.Hide(false);
		Show ();
	}

	public void CloseChestEquipmentDetailPanel() {
		chestPanel.Show ();
		chestEquipmentDetailPanel.Hide ();
	}

	/// <summary>
	/// Gems are checked before spending and send the player to the gem shop when short; the gold
	/// branch has no such check here.
	/// </summary>
	public void OpenMysteriousChest(bool isUsingGold) {
		NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();

		if (!isUsingGold) {
			int gemValue = chestPanel.GetMysteriousChestGemPrice();

			if (newSavedGame.GetGem () < gemValue) {
				GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle ();
				return;
			}

			newSavedGame.ModifyGem (-gemValue);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem ();
		} else {
			long goldValue = chestPanel.GetMysteriousChestGoldPrice();
			newSavedGame.ModifyGold (-goldValue);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold ();
		}

		SoundManager.Instance.Play ("Magic_Game_Treasure_3");

		EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
		EquipmentList equipmentList = equipmentDatabase.GetWeaponByType(currentSelectedEquipmentKey);
		List<Equipment> normalEquipment = equipmentList.GetAllNormalEquipment ();

		bool isRing = currentSelectedEquipmentKey.Equals (GameContants.EquipmentSubType.Ring.Value);
		// Rings use the current universe as rank instead of the rank chosen in the chest panel.
		int equipmentRank = isRing ? GameDataManager.Instance.GetNewSavedGame().currentUniverse : chestPanel.GetCurrentMysteriousChestRank ();

		// The rewarded item is already in the inventory when the detail panel shows it.
		SavedInventory.SavedEquipment equipmentRewarded = isRing ? GameDataManager.Instance.GetSavedInventory().InsertRingToInventoryFromMysteriousChest(normalEquipment, equipmentRank) :
			GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromMysteriousChest (normalEquipment, equipmentRank);

		chestPanel.Hide ();
		chestEquipmentDetailPanel.ShowFromMysteriousChest (equipmentRewarded, equipmentRank);

		AnalyticHelper.TrackPurchaseMysteriousChest (currentSelectedEquipmentKey, equipmentRewarded.equipmentRank, isUsingGold);
	}

	/// <summary>
	/// The item is removed before its sell-back gold is added, so it cannot be sold twice from the
	/// same panel.
	/// </summary>
	public void SellEnchantedEquipment() {
		SoundManager.Instance.Play ("sell_buy_item");

		SavedInventory.SavedEquipment savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment ();
		GameDataManager.Instance.GetSavedInventory ().RemoveEquipment (savedEquipment);

		int sellBackPrice = chestEquipmentDetailPanel.GetSellBackPrice ();
		GameDataManager.Instance.GetNewSavedGame ().ModifyGold (sellBackPrice);
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold ();

		chestPanel.Show ();
		chestEquipmentDetailPanel.Hide ();
	}

	/// <summary>
	/// Spends gems only when the balance covers the full legendary price; otherwise the gem shop
	/// opens and nothing changes.
	/// </summary>
	public void OpenLegendaryChestPanel() {
		long gem = GameDataManager.Instance.GetNewSavedGame().GetGem ();

		if (gem >= GameContants.Values.LEGENDARY_CHEST_PRICE) {
			GameDataManager.Instance.GetNewSavedGame().ModifyGem (-GameContants.Values.LEGENDARY_CHEST_PRICE);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem ();

			SoundManager.Instance.Play ("Magic_Game_Treasure_3");

			EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
			EquipmentList equipmentList = equipmentDatabase.GetWeaponByType(currentSelectedEquipmentKey);
			List<Equipment> legendaryEquipment = equipmentList.GetAllLegendaryEquipment ();

			SavedInventory.SavedEquipment equipmentRewarded = GameDataManager.Instance.GetSavedInventory().InsertToInventoryFromLegendaryChest(legendaryEquipment);
			chestPanel.Hide ();
			chestEquipmentDetailPanel.ShowFromLegendaryChest (equipmentRewarded);

			AnalyticHelper.TrackPurchaseLegendaryChest (currentSelectedEquipmentKey, equipmentRewarded.equipmentRank);
		} else {
			GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle ();
		}
	}

	/// <summary>
	/// Rerolls bonuses on the item shown in the detail panel: the old entry is removed and the
	/// rerolled one replaces it.
	/// </summary>
	public void RandomNewBonus() {
		long gem = GameDataManager.Instance.GetNewSavedGame ().GetGem ();

		if (gem >= GameContants.Values.RANDOM_NEW_STATS_PRICE) {
			GameDataManager.Instance.GetNewSavedGame().ModifyGem (-GameContants.Values.RANDOM_NEW_STATS_PRICE);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem ();

			SoundManager.Instance.Play ("Magic_Game_Treasure_3");

			SavedInventory.SavedEquipment savedEquipment = chestEquipmentDetailPanel.GetSavedEquipment ();
			SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory ();
			savedInventory.RemoveEquipment (savedEquipment);
			savedEquipment = savedInventory.RandomNewBonuses (savedEquipment);

			chestEquipmentDetailPanel.Hide ();

			// The detail panel is reopened only after its hide animation has had time to finish,
			// so the two tweens do not fight over it.
			Sequence s = DOTween.Sequence ();
			s.AppendCallback (() => {
				chestEquipmentDetailPanel.ShowFromLegendaryChest (savedEquipment);
			});
			s.SetDelay (GameContants.Values.PANEL_MOVE_DOWN_TIME);
			s.Play ();

			AnalyticHelper.TrackRandomNewStatsForLegendaryWeapon (currentSelectedEquipmentKey, savedEquipment.equipmentRank);
		} else {
			GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowGemShopPanle ();
		}
	}

	public void OpenChestAgain() {
		chestEquipmentDetailPanel.Hide ();
		chestPanel.Show ();
	}

}
