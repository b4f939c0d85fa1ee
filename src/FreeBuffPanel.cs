/*
 * Lists four video-reward buffs: auto restart, experience, gold and game speed. Each has a
 * localized label, a remaining-count line and a button. RefreshFreeBuff rebuilds all four from the
 * saved game. Every button is enabled only while a reward video is available. Show refreshes
 * before sliding in, and because RefreshFreeBuff is public it can also be rerun while the panel is
 * open.
 */
using System;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FreeBuffPanel : MonoBehaviour {

	public RectTransform panel;

	#region CONTROLLING FIELD
	public Text watchVideoText;

	public Button freeAutoRestartButton;
	public Button freeExpButton;
	public Button freeGoldButton;
	public Button freeGameSpeedButton;

	public Text freeAutoRestartText;
	public Text remainingAutoRestartText;
	public Text freeExpText;
	public Text remaningFreeExpText;
	public Text freeGoldText;
	public Text remainingFreeGoldText;
	public Text freeGameSpeedText;
	public Text remainingFreeGameSpeedText;
	#endregion

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound();

		RefreshFreeBuff();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-105, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void RefreshFreeBuff() {
		UpdateWatchVideoText();
		UpdateFreeAutoRestart();
		UpdateFreeExp();
		UpdateFreeGold();
		UpdateFreeGameSpeed();
	}

	private void UpdateWatchVideoText() {
		LocalizedString str = "free_buff_menu_watch_video";
		// Fills in how many free video buffs are allowed in total.
		watchVideoText.text = str.ToString().Replace("{FREE_VIDEO_BUFF_COUNT}", GameContants.Values.MAX_FREE_BUFF.ToString());
	}

	private void UpdateFreeAutoRestart() {
		LocalizedString freeAutoRestartStr = "free_buff_menu_free_auto_restart_buff";
		freeAutoRestartText.text = freeAutoRestartStr.ToString();

		int count = GameDataManager.Instance.GetNewSavedGame().GetFreeAutoRestartBuffCount();
		// Counts of 0 and 1 use the singular string and larger counts the plural, so 1 reads
		// singular and 3 plural.
		LocalizedString remainingAutoRestartStr = count <= 1 ? "free_buff_menu_bonus_remaining_singular" : "free_buff_menu_bonus_remaining_plural";
		remainingAutoRestartText.text = remainingAutoRestartStr.ToString().Replace("{REMAINING_BUFF_COUNT}", count.ToString());

		// Depends only on video availability, not on the remaining count, so a button stays
		// enabled even at a count of 0.
		bool available = MonetizationManager.Instance.IsRewardVideoAvailable();
		freeAutoRestartButton.interactable = available;
	}

	private void UpdateFreeExp() {
		LocalizedString freeExpStr = "free_buff_menu_free_exp_buff";
		// Fills in the experience multiplier the buff grants.
		freeExpText.text = freeExpStr.ToString().Replace("{FREE_EXP_FROM_VIDEO}", GameContants.Values.EXP_MULTIPLIER_FROM_FREE_BUFF.ToString());

		int count = GameDataManager.Instance.GetNewSavedGame().GetFreeExpBuffCount();
		LocalizedString remainingFreeExpStr = count <= 1 ? "free_buff_menu_bonus_remaining_singular" : "free_buff_menu_bonus_remaining_plural";
		remaningFreeExpText.text = remainingFreeExpStr.ToString().Replace("{REMAINING_BUFF_COUNT}", count.ToString());

		bool available = MonetizationManager.Instance.IsRewardVideoAvailable();
		freeExpButton.interactable = available;
	}

	private void UpdateFreeGold() {
		LocalizedString freeGoldStr = "free_buff_menu_free_gold_buff";
		// Fills in the gold bonus the buff grants.
		freeGoldText.text = freeGoldStr.ToString().Replace("{FREE_GOLD_FROM_VIDEO}", GameContants.Values.GOLD_BONUS_FROM_FREE_BUFF.ToString());

		int count = GameDataManager.Instance.GetNewSavedGame().GetFreeGoldBuffCount();
		LocalizedString remainingFreeGoldStr = count <= 1 ? "free_buff_menu_bonus_remaining_singular" : "free_buff_menu_bonus_remaining_plural";
		remainingFreeGoldText.text = remainingFreeGoldStr.ToString().Replace("{REMAINING_BUFF_COUNT}", count.ToString());

		bool available = MonetizationManager.Instance.IsRewardVideoAvailable();
		freeGoldButton.interactable = available;
	}

	private void UpdateFreeGameSpeed() {
		LocalizedString freeGameSpeedStr = "free_buff_menu_free_game_speed_buff";
		// Fills in the game speed the buff grants.
		freeGameSpeedText.text = freeGameSpeedStr.ToString().Replace("{FREE_GAME_SPEED_FROM_VIDEO}", GameContants.Values.MAX_GAME_SPEED_FROM_FREE_BUFF.ToString());

		int count = GameDataManager.Instance.GetNewSavedGame().GetFreeGameSpeedBuffCount();
		LocalizedString remainingFreeGameSpeedStr = count <= 1 ? "free_buff_menu_bonus_remaining_singular" : "free_buff_menu_bonus_remaining_plural";
		remainingFreeGameSpeedText.text = remainingFreeGameSpeedStr.ToString().Replace("{REMAINING_BUFF_COUNT}", count.ToString());

		bool available = MonetizationManager.Instance.IsRewardVideoAvailable();
		freeGameSpeedButton.interactable = available;
	}

	public void Hide() {
		// Slides far below the screen and deactivates only once the slide completes.
		panel.DOAnchorPosY(-1865, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
	}
}
