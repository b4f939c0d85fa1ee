/*
 * Runs the pause overlay. It slides the panel in with fresh gold, music and sound labels, and
 * slides it out on resume or hide, unpausing only when the slide completes so play stays frozen
 * during the animation. Going to the main menu settles the run's gold in the saved game before
 * GameManager.EndGame. A nested settings panel slides in and out the same way while its open
 * button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

public class PausePanel : MonoBehaviour {
	public RectTransform panel;

	public GameObject settingGameObject;
	public RectTransform settingPanel;
	public GameObject settingButton;
	public Text bgmText;
	public Image musicImage;
	public Sprite musicOnSprite;
	public Sprite musicOffSprite;

	public Text soundText;
	public Image soundImage;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	public Text earnedGoldText;

	/// <summary>
	/// The labels are refreshed before the object is activated, so the first visible frame already
	/// shows current values.
	/// </summary>
	public void Show() {
		UpdateGoldText ();
		UpdateBgm ();
		UpdateSound ();
		gameObject.SetActive (true);
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide() {
        MonetizationManager.Instance.HideAdmobBanner();
		panel.DOAnchorPosY (-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate() {
			GameplayManager.Instance.SetPause(false);
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// The localization key is built from the volume state, giving pause_menu_music_on or
	/// pause_menu_music_off, and the icon sprite follows the same flag.
	/// </summary>
	private void UpdateBgm() {
		bool isOn = MusicManager.Instance.IsVolumeOn ();
		LocalizedString  locString = "pause_menu_music_" + (isOn ? "on" : "off");
		bgmText.text = locString.ToString();
		musicImage.sprite = isOn ? musicOnSprite : musicOffSprite;
	}

	private void UpdateSound() {
		bool isOn = SoundManager.Instance.IsVolumeOn ();
		LocalizedString locString = "pause_menu_sound_fx_" + (isOn ? "on" : "off");
		soundText.text = locString.ToString();
		soundImage.sprite = isOn ? soundOnSprite : soundOffSprite;
	}

	public void ClickBgm() {
		MusicManager.Instance.SwitchVolume ();
		UpdateBgm ();
	}

	public void ClickSound() {
		SoundManager.Instance.SwitchVolume ();
		UpdateSound ();
	}

	public void ClickResume() {
		panel.DOAnchorPosY (-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate() {
			GameplayManager.Instance.SetPause(false);
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// The slide-out runs alongside the save updates and EndGame rather than before them. Before
	/// the game ends, the free buff is spent, bonus gold is applied and the gameplay gold counter
	/// is refreshed.
	/// </summary>
	public void ClickMainMenu() {
		panel.DOAnchorPosY (-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate() {
			gameObject.SetActive(false);
		});
		SoundManager.Instance.Play ("sell_buy_item");
		GameDataManager.Instance.GetNewSavedGame().SpendFreeBuff ();
		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameManager.Instance.GetCurrentScreen<GameplayScreen>().UpdateGoldText();

		MonetizationManager.Instance.HideAdmobBanner ();
		GameManager.Instance.EndGame();
	}

	/// <summary>
	/// Shows earned gold followed by the bonus gold in green parentheses, using rich-text color
	/// tags, with both values formatted by NumberToString.
	/// </summary>
	private void UpdateGoldText() {
		long earnedGold = GameDataManager.Instance.GetNewSavedGame ().GetEarnedGold ();
		long bonusGold = GameDataManager.Instance.GetNewSavedGame ().GetBonusGold ();
		earnedGoldText.text = string.Format("{0}<color=#00FF00>(+{1})</color>", GameContants.NumberToString(earnedGold), GameContants.NumberToString(bonusGold));
	}

	#region Buttons
	public void ShowSettingPanel() {
		settingButton.SetActive (false);
		settingGameObject.SetActive (true);
		settingPanel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void HideSettingMenu() {
		settingPanel.DOAnchorPosY (-1200, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate() {
			settingGameObject.SetActive (false);
			settingButton.SetActive (true);
		});
	}
	#endregion
}
