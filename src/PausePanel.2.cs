using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu sliding up from below, with music and sound toggles and the run's gold plus its
/// bonus.
/// </summary>
public class PausePanel : MonoBehaviour
{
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

	public void Show()
	{
		UpdateGoldText();
		UpdateBgm();
		UpdateSound();
		gameObject.SetActive(true);
		// The panel slides to y 0 to show and to y -1400 to hide; the hide paths unpause only
		// after the slide ends.
		panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void Hide()
	{
		MonetizationManager.Instance.HideAdmobBanner();
		panel.DOAnchorPosY(-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
			{
				GameplayManager.Instance.SetPause(false);
				gameObject.SetActive(false);
			}
		);
	}

	void UpdateBgm()
	{
		bool isBgmOn = MusicManager.Instance.IsVolumeOn();
		// The localization key is built from the state, giving pause_menu_music_on or
		// pause_menu_music_off.
		LocalizedString statusStr = "pause_menu_music_" + (isBgmOn ? "on" : "off");
		bgmText.text = statusStr.ToString();
		musicImage.sprite = isBgmOn ? musicOnSprite : musicOffSprite;
	}

	void UpdateSound()
	{
		bool isSoundFxOn = SoundManager.Instance.IsVolumeOn();
		LocalizedString statusStr = "pause_menu_sound_fx_" + (isSoundFxOn ? "on" : "off");
		soundText.text = statusStr.ToString();
		soundImage.sprite = isSoundFxOn ? soundOnSprite : soundOffSprite;
	}

	public void ClickBgm()
	{
		// The label and icon are refreshed right after switching so they match the new volume
		// state.
		MusicManager.Instance.SwitchVolume();
		UpdateBgm();
	}

	public void ClickSound()
	{
		SoundManager.Instance.SwitchVolume();
		UpdateSound();
	}

	public void ClickResume()
	{
		panel.DOAnchorPosY(-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
			{
				GameplayManager.Instance.SetPause(false);
				gameObject.SetActive(false);
			}
		);
	}

	public void ClickMainMenu()
	{
		// The slide-out runs alongside the rest; EndGame is called at once without waiting for the
		// tween.
		panel.DOAnchorPosY(-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
			{
				gameObject.SetActive(false);
			}
		);
		SoundManager.Instance.Play("sell_buy_item");
		GameDataManager.Instance.GetNewSavedGame().SpendFreeBuff();
		// Bonus gold is applied before the screen's gold text is refreshed so the shown total
		// includes it.
		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameManager.Instance.GetCurrentScreen<GameplayScreen>().UpdateGoldText();
		MonetizationManager.Instance.HideAdmobBanner();
		GameManager.Instance.EndGame();
	}

    void UpdateGoldText() {
        long gold = GameDataManager.Instance.GetNewSavedGame().GetEarnedGold();
        long bonusGold = GameDataManager.Instance.GetNewSavedGame().GetBonusGold();
        // Earned gold is shown with the bonus in green parentheses, as 1200(+300).
        earnedGoldText.text = string.Format("{0}<color=#00FF00>(+{1})</color>",  GameContants.NumberToString(gold), GameContants.NumberToString(bonusGold));
    }

	public void ShowSettingPanel()
	{
        settingButton.SetActive(false);
		settingGameObject.SetActive(true);
		settingPanel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void HideSettingMenu()
	{
		settingPanel.DOAnchorPosY(-1200, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
			{
				settingGameObject.SetActive(false);
                settingButton.SetActive(true);
			}
		);
	}
}
