/*
 * Social panel with links to the fan page and Reddit, and a share action that grants free gold. It
 * shows one of two share texts, depending on whether the sharing gold was already received. Share
 * starts the platform share, grants the gold, refreshes the party screen, and then re-picks the
 * text.
 */
using System;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FanpagePanel : MonoBehaviour {
	public RectTransform panel;
	public Text shareTextWithGold;
	public Text shareTextWithoutGold;

	public void Show(){
		SoundManager.Instance.PlayOpenWindowSound();
		UpdateShareText();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-80, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void Hide(){
		panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
	}

	private void UpdateShareText(){
		bool hasReceivedGold = GameDataManager.Instance.GetNewSavedGame().HasReceivedFreeGoldFromSharing();

		shareTextWithGold.gameObject.SetActive(!hasReceivedGold);
		shareTextWithoutGold.gameObject.SetActive(hasReceivedGold);

		// Only the with-gold text carries an amount to fill in.
		if (!hasReceivedGold) {
			LocalizedString str = "social_menu_share_game_free_gold";
			shareTextWithGold.text = str.ToString().Replace("{FREE_SHARE_GOLD}", GameContants.NumberToString(GameContants.Values.FREE_SHARE_GOLD));
		}
	}

	public void GoToFanpage(){
		MobileHelper.OpenFanpage();
    }
    
	public void GoToReddit(){
		MobileHelper.OpenReddit();
	}

	public void Share(){
		MobileHelper.ShareGame();

		GameDataManager.Instance.GetNewSavedGame().GiveFreeGoldFromSharing();
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshNumber();
		GameManager.Instance.GetCurrentScreen<PartyScreen>().UpdateShareButtonEffect();
		// Re-run so the panel switches to the no-gold text once the saved game records the reward.
		UpdateShareText();
	}
}
