/*
 * Drives the gem shop window. Show fills in the gem balance, the free-gem offer and four pack
 * labels with localized quantities and store prices, then slides the panel up over a fading
 * background. Hide reverses both animations and deactivates the panel once they finish. The pack
 * buttons only start a store purchase by product ID. The free-gem button plays a reward video, and
 * on a completed result it credits gems and refreshes both this panel's counter and the party
 * screen's. PurchaseGem applies a gem amount to the saved game and refreshes the same two
 * counters.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using I2.Loc;

public class GemShopPanel : MonoBehaviour {

	public RectTransform panel;
	public Image background;
	public Text gemText;
	public Button freeGemButton;
	public List<Button> purchaseButtons;
	public Text freeGemText;
	public Text largeGemText;
	public Text mediumGemText;
	public Text smallGemText;
	public Text tinyGemText;

	/// <summary>
	/// Reads the balance from the saved game on every call rather than caching it, so calling this
	/// after any change keeps the label current.
	/// </summary>
	public void RefreshGem() {
		long gem = GameDataManager.Instance.GetNewSavedGame ().GetGem ();
		gemText.text = GameContants.NumberToString (gem);
	}

	public void ShowBackground() {
		background.gameObject.SetActive (true);
		// The object is activated first so the fade is visible, and alpha goes to 0.8, so the
		// background never becomes fully opaque.
		background.DOFade (0.8f, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void HideBackground() {
		// Deactivation waits for the fade-out to complete, so the background stays visible while
		// it animates away.
		background.DOFade (0.0f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			background.gameObject.SetActive (false);
		});
	}

	private void UpdateFreeGem() {
        LocalizedString locStr = "gem_shop_menu_free_gems";

        // The localized template holds a {FREE_GEM} placeholder, which is replaced by the
        // configured free amount.
        freeGemText.text = ((string) locStr).Replace ("{FREE_GEM}", GameContants.Values.FREE_GEM.ToString ());

		// Both conditions must hold: the saved game must allow a free claim and a reward video
		// must be ready; if either fails, the button is disabled.
		freeGemButton.interactable = GameDataManager.Instance.GetNewSavedGame ().IsFreeGemAvailable () && MonetizationManager.Instance.IsRewardVideoAvailable();
	}

	public void Show() {
		RefreshGem ();
		UpdateFreeGem ();

		SoundManager.Instance.PlayOpenWindowSound ();

		PurchaseManager purchaseManager = PurchaseManager.Instance;
		foreach (Button button in purchaseButtons) {
			// All purchase buttons share one state, disabled until the purchase manager reports it
			// is initialized.
			button.interactable = purchaseManager.IsInitialized ();
		}

        LocalizedString locStr = "gem_shop_menu_gem_quantity";

        string largeGemPrice = purchaseManager.GetProductPrice (PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Large.Value));
		// Each label is the localized quantity on one line and the store price on the next; for
		// example, if LARGE_GEM were 500, "{GEM}" becomes "500", followed by "\n" and the price
		// string.
		largeGemText.text = ((string)locStr).Replace ("{GEM}", GameContants.Values.LARGE_GEM.ToString ()) + "\n" + largeGemPrice;

		string mediumGemPrice = purchaseManager.GetProductPrice (PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Medium.Value));
		mediumGemText.text = ((string)locStr).Replace ("{GEM}", GameContants.Values.MEDIUM_GEM.ToString ()) + "\n" + mediumGemPrice;

		string smallGemPrice = purchaseManager.GetProductPrice (PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Small.Value));
		smallGemText.text = ((string)locStr).Replace ("{GEM}", GameContants.Values.SMALL_GEM.ToString ()) + "\n" + smallGemPrice;

		string tinyGemPrice = purchaseManager.GetProductPrice (PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Tiny.Value));
		tinyGemText.text = ((string)locStr).Replace ("{GEM}", GameContants.Values.TINY_GEM.ToString ()) + "\n" + tinyGemPrice;

		// The panel is activated before the slide so the tween runs on a visible object; it moves
		// up to y 0 from wherever Hide left it (-2000).
		gameObject.SetActive (true);
		ShowBackground ();
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide() {
		HideBackground ();
		panel.DOAnchorPosY (-2000, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			gameObject.SetActive (false);
		});
	}

	public void FreeGem() {
        MonetizationManager.Instance.ShowRewardVideo(new Heyzap.HZIncentivizedAd.AdDisplayListener((adState, adTag) =>
        {
            // Gems are credited only for this completion state; any other ad state leaves the
            // reward and the counters untouched.
            if (adState.Equals("incentivized_result_complete"))
            {
                GameDataManager.Instance.GetNewSavedGame().GiveFreeGem();
                GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem();

                // update
                RefreshGem();
                UpdateFreeGem();

                AnalyticHelper.TrackWatchFreeGemVideo();
            }
        }));
	}

	/// <summary>
	/// The saved game is changed first so that both refresh calls below read the new total.
	/// </summary>
	private void PurchaseGem(int gemValue) {
		GameDataManager.Instance.GetNewSavedGame ().ModifyGem (gemValue);
		GameDataManager.Instance.GetNewSavedGame ().SetEnableAds (true);
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGem ();
		
		// update
		RefreshGem ();
	}

	public void PurchaseLargeGem() {
        // Only starts the store purchase for the large pack's product ID; no gems are credited
        // inside this method.
        PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Large.Value));
    }

	public void PurchaseMediumGem() {
        PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Medium.Value));
    }

	public void PurchaseSmallGem() {
        PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Small.Value));
    }

	public void PurchaseTinyGem() {
        PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.GemPack.Tiny.Value));
    }

}
