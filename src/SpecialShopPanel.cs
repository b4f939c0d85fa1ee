/*
 * Drives the real-money shop: gem packs plus three one-time products, which are remove ads, unlock
 * all heroes and unlock all party upgrades. Show refreshes every section from PurchaseManager
 * before sliding in, so prices and purchased states match the store at that moment. Remove ads
 * switches between a purchase layout and an already-purchased layout; the other two show or hide
 * both layouts together on the purchase flag. A one-time product's price reads
 * Not available when the store is not initialized. The Purchase methods only pass a product id to
 * BuyProductID; nothing here refreshes the panel afterwards, so the Update methods must run again
 * to show a finished purchase.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialShopPanel : MonoBehaviour
{
	public RectTransform panel;

	/// <summary>
	/// All gem buttons share one interactable state, taken from whether PurchaseManager is
	/// initialized.
	/// </summary>
	public List<Button> purchaseGemButtons;
	public Text superLargeGemText;
	public Text largeGemText;
	public Text mediumGemText;
	public Text smallGemText;
	public Text tinyGemText;

	/// <summary>
	/// Each one-time product has a purchase layout, an already-purchased layout, bonus gold and
	/// shard labels, a price label and a buy button.
	/// </summary>
	public GameObject purchaseRemoveAdLayout;
	public GameObject alreadyPurchasedRemoveAdLayout;
	public Text freeGoldRemoveAdText;
	public Text freeShardRemoveAdText;
	public Text removeAdPriceText;

	public Button removeAdButton;

	public GameObject purchaseUnlockHeroesLayout;
	public GameObject alreadyPurchasedUnlockHeroesLayout;
	public Text freeGoldUnlockHeroesText;
	public Text freeShardUnlockHeroesText;
	public Text unlockAllHeroesPriceText;

	public Button unlockAllHeroesButton;

	public GameObject purchaseUnlockPartyUpgradeLayout;
	public GameObject alreadyPurchasedUnlockPartyUpgradeLayout;
	public Text freeGoldUnlockUpgradesText;
	public Text freeShardUnlockUpgradesText;
	public Text unlockAllPartyUpgradesPriceText;

	public Button unlockAllUpgradesButton;

	public void Show()
	{
		SoundManager.Instance.PlayOpenWindowSound();

		UpdateGemPrice();
		UpdateRemoveAd();
		UpdateUnlockAllHeroes();
		UpdateUnlockAllPartyUpgrades();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-80f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {

		});
	}

	/// <summary>
	/// Re-enables hero touches on the castle only after the slide-down completes, then deactivates
	/// the panel.
	/// </summary>
	public void Hide()
	{
		panel.DOAnchorPosY(-1700f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
			GameManager.Instance.GetCastle().SetEnableTouchHero(true);
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Each label is the localized gem quantity template with {GEM} replaced by the pack size,
	/// followed by a newline and the store price for that pack. Each pack's product id comes from
	/// its GemPack constant through ProductId.GetProductID, the same path the Purchase methods use.
	/// </summary>
	private void UpdateGemPrice()
	{
		PurchaseManager purchaseManager = PurchaseManager.Instance;

		foreach (Button purchaseButton in purchaseGemButtons)
        {
			purchaseButton.interactable = purchaseManager.IsInitialized();
		}

		LocalizedString gemQuantityString = "gem_shop_menu_gem_quantity";

		string sLPrice = purchaseManager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.SuperLarge.Value));
		superLargeGemText.text = gemQuantityString.ToString().Replace("{GEM}", GameContants.Values.SUPER_LARGE_GEM.ToString())
															 + "\n" + sLPrice;

		string lPrice = purchaseManager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Large.Value));
		largeGemText.text = gemQuantityString.ToString().Replace("{GEM}", GameContants.Values.LARGE_GEM.ToString())
														 + "\n" + lPrice;

		string mPrice = purchaseManager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Medium.Value));
		mediumGemText.text = gemQuantityString.ToString().Replace("{GEM}", GameContants.Values.MEDIUM_GEM.ToString())
														 + "\n" + mPrice;

		string sPrice = purchaseManager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Small.Value));
		smallGemText.text = gemQuantityString.ToString().Replace("{GEM}", GameContants.Values.SMALL_GEM.ToString())
													   + "\n" + sPrice;

		string tPrice = purchaseManager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Tiny.Value));
		tinyGemText.text = gemQuantityString.ToString().Replace("{GEM}", GameContants.Values.TINY_GEM.ToString())
													   + "\n" + tPrice;
	}

	/// <summary>
	/// Ads count as removed if the store reports the purchase or the saved game already has ads
	/// disabled, so the purchased layout shows in either case.
	/// </summary>
	public void UpdateRemoveAd()
    {
		PurchaseManager manager = PurchaseManager.Instance;
		if (manager.IsInitialized())
        {
			bool foundPurchaseThisProduct = manager.HasPurchasedThisProduct(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockRemoveAllAds.Value));
			foundPurchaseThisProduct = foundPurchaseThisProduct || !GameDataManager.Instance.GetNewSavedGame().enableAds;
			purchaseRemoveAdLayout.SetActive(!foundPurchaseThisProduct);
			alreadyPurchasedRemoveAdLayout.SetActive(foundPurchaseThisProduct);

			removeAdButton.interactable = !foundPurchaseThisProduct;
			removeAdButton.gameObject.SetActive(!foundPurchaseThisProduct);
			
			// The bonus and price text are filled only while the product is still for sale.
			if (!foundPurchaseThisProduct)
			{
				freeGoldRemoveAdText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_GOLD_REMOVE_AD);
				freeShardRemoveAdText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_SHARD_REMOVE_AD);
				removeAdPriceText.text = manager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockRemoveAllAds.Value));
			}
		}else
        {
			// Without an initialized store, the buy button is disabled, the purchased layout is
			// hidden and the price reads Not available. The purchase layout keeps whatever state
			// it already had.
			removeAdButton.interactable = false;

			alreadyPurchasedRemoveAdLayout.SetActive(false);
			removeAdPriceText.text = "Not available";
		}
	}

	/// <summary>
	/// Unlike remove ads, this check uses only the store record and not saved-game state.
	/// </summary>
	public void UpdateUnlockAllHeroes()
	{
		bool MarkedProductSwitch = true;



		PurchaseManager manager = PurchaseManager.Instance;
		if (manager.IsInitialized())
		{
			bool foundPurchaseThisProcuct = manager.HasPurchasedThisProduct(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllHeroes.Value));
			// The purchase layout and buy button follow the purchase flag compared with
			// MarkedProductSwitch, while the already-purchased layout follows the flag directly.
			purchaseUnlockHeroesLayout.SetActive(foundPurchaseThisProcuct == MarkedProductSwitch);
			alreadyPurchasedUnlockHeroesLayout.SetActive(foundPurchaseThisProcuct);

			unlockAllHeroesButton.interactable = foundPurchaseThisProcuct == MarkedProductSwitch;
			unlockAllHeroesButton.gameObject.SetActive(foundPurchaseThisProcuct == MarkedProductSwitch);
			
			// The bonus amounts and price are written only when no purchase was found.
			if (!foundPurchaseThisProcuct)
			{
				freeGoldUnlockHeroesText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_GOLD_UNLOCK_ALL_HEROES);
				freeShardUnlockHeroesText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_SHARD_UNLOCK_ALL_HEROES);
				unlockAllHeroesPriceText.text = manager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllHeroes.Value));
			}
		}
		else
		{
			// Without an initialized store, the button is disabled, the already-purchased layout
			// is shown and the price reads Not available.
			unlockAllHeroesButton.interactable = false;

			alreadyPurchasedUnlockHeroesLayout.SetActive(true);
			unlockAllHeroesPriceText.text = "Not available";
		}
	}

	/// <summary>
	/// Same layout logic as UpdateUnlockAllHeroes, applied to the party upgrades product and its
	/// labels.
	/// </summary>
	public void UpdateUnlockAllPartyUpgrades()
	{
		bool MarkedProductSwitch = true;



		PurchaseManager manager = PurchaseManager.Instance;
		if (manager.IsInitialized())
		{
			bool foundPurchaseThisProcuct = manager.HasPurchasedThisProduct(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllPartyUpgrades.Value));
			purchaseUnlockPartyUpgradeLayout.SetActive(foundPurchaseThisProcuct == MarkedProductSwitch);
			alreadyPurchasedUnlockPartyUpgradeLayout.SetActive(foundPurchaseThisProcuct);

			unlockAllUpgradesButton.interactable = foundPurchaseThisProcuct == MarkedProductSwitch;
			unlockAllUpgradesButton.gameObject.SetActive(foundPurchaseThisProcuct == MarkedProductSwitch);
			
			if (!foundPurchaseThisProcuct)
			{
				freeGoldUnlockUpgradesText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_GOLD_UNLOCK_ALL_UPGRADES);
				freeShardUnlockUpgradesText.text = "+" + GameContants.NumberToString(GameContants.Values.FREE_SHARD_UNLOCK_ALL_UPGRADES);
				unlockAllPartyUpgradesPriceText.text = manager.GetProductPrice(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllPartyUpgrades.Value));
			}
		}
		else
		{
			unlockAllUpgradesButton.interactable = true;

			// Without an initialized store, the already-purchased layout is shown and the price
			// reads Not available.
			alreadyPurchasedUnlockPartyUpgradeLayout.SetActive(true);
			unlockAllPartyUpgradesPriceText.text = "Not available";
		}
	}

	/// <summary>
	/// Starts the store purchase for the remove-ads product; nothing in this panel grants the
	/// reward.
	/// </summary>
	public void PurchaseRemoveAd()
	{
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockRemoveAllAds.Value));
	}

	public void PurchaseUnlockAllHeroes()
	{
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllHeroes.Value));
	}

	public void PurchaseUnlockAllPartyUpgrades()
    {
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.SpecialShop.UnlockAllPartyUpgrades.Value));
	}

	/// <summary>
	/// Each gem purchase method sends its own pack's product id, which must match the id
	/// UpdateGemPrice priced for that pack.
	/// </summary>
	public void PurchaseSuperLargeGem()
    {
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.SuperLarge.Value));
	}

	public void PurchaseLargeGem()
	{
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Large.Value));
	}

	public void PurchaseMediumGem()
    {
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Medium.Value));
	}

	public void PurchaseSmallGem()
    {
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Small.Value));
	}

	public void PurchaseTinyGem()
    {
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Tiny.Value));
	}
}
