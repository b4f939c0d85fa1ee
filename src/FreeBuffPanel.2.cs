using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// Lists the three buffs granted by reward videos with how many of each remain.
/// </summary>
public class FreeBuffPanel : MonoBehaviour {

	public RectTransform panel;

	public Text watchVideoText;
	public Button freeAutoRestartButton;
	public Button freeExpButton;
	public Button freeGameSpeedButton;
	public Text freeAutoRestartText;
	public Text remainingAutoRestartText;
	public Text freeExpText;
	public Text remaningFreeExpText;
	public Text freeGameSpeedText;
	public Text remainingFreeGameSpeedText;

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound ();
		// Texts and buttons are refreshed before the panel becomes visible so stale counts never
		// show.
		RefreshFreeBuff ();
		gameObject.SetActive (true);
		panel.DOAnchorPosY (-80, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void RefreshFreeBuff() {
		UpdateWatchVideoText ();
		UpdateFreeAutoRestart ();
		UpdateFreeExp ();
		UpdateFreeGameSpeed ();
	}

	private void UpdateWatchVideoText() {
		LocalizedString locStr = "free_buff_menu_watch_video";

		watchVideoText.text = ((string)locStr).Replace ("{FREE_VIDEO_BUFF_COUNT}", GameContants.Values.MAX_FREE_BUFF.ToString ());
	}

	private void UpdateFreeAutoRestart() {
		LocalizedString locStr = "free_buff_menu_free_auto_restart_buff";

		freeAutoRestartText.text = (string) locStr;

		int availableBuff = GameDataManager.Instance.GetNewSavedGame ().GetFreeAutoRestartBuffCount ();
        // Counts above one use the plural text; one and zero both use the singular text.
        LocalizedString locStrBunusRemain = availableBuff > 1 ? "free_buff_menu_bonus_remaining_plural" : "free_buff_menu_bonus_remaining_singular";
        remainingAutoRestartText.text = ((string)locStrBunusRemain).Replace("{REMAINING_BUFF_COUNT}", availableBuff.ToString());

        // The button works only while a reward video can be shown, whatever the remaining count.
        freeAutoRestartButton.interactable = MonetizationManager.Instance.IsRewardVideoAvailable();
    }

	private void UpdateFreeExp() {
		LocalizedString locStr = "free_buff_menu_free_exp_buff";

		freeExpText.text = ((string) locStr).Replace ("{FREE_EXP_FROM_VIDEO}", GameContants.Values.EXP_MULTIPLIER_FROM_FREE_BUFF.ToString ());

		int availableBuff = GameDataManager.Instance.GetNewSavedGame ().GetFreeExpBuffCount ();
		LocalizedString locStrBunusRemain = availableBuff > 1 ? "free_buff_menu_bonus_remaining_plural" : "free_buff_menu_bonus_remaining_singular";
		remaningFreeExpText.text = ((string)locStrBunusRemain).Replace("{REMAINING_BUFF_COUNT}", availableBuff.ToString());

		// Same rule as the auto-restart button: availability depends on a video being ready.
		freeExpButton.interactable = MonetizationManager.Instance.IsRewardVideoAvailable();
	}

	private void UpdateFreeGameSpeed() {
		LocalizedString locStr = "free_buff_menu_free_game_speed_buff";

		freeGameSpeedText.text = ((string) locStr).Replace ("{FREE_GAME_SPEED_FROM_VIDEO}", GameContants.Values.MAX_GAME_SPEED_FROM_FREE_BUFF.ToString ());

		int availableBuff = GameDataManager.Instance.GetNewSavedGame ().GetFreeGameSpeedBuffCount ();
		LocalizedString locStrBunusRemain = availableBuff > 1 ? "free_buff_menu_bonus_remaining_plural" : "free_buff_menu_bonus_remaining_singular";
		remainingFreeGameSpeedText.text = ((string)locStrBunusRemain).Replace("{REMAINING_BUFF_COUNT}", availableBuff.ToString());
		
		// Same video-availability rule as the other two buffs.
		freeGameSpeedButton.interactable = MonetizationManager.Instance.IsRewardVideoAvailable();
	}

	public void Hide() {
		panel.DOAnchorPosY (-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			gameObject.SetActive (false);
		});
	}
}
