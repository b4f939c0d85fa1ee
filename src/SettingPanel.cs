/*
 * Runs a settings panel that toggles music and sound effects, swaps to a language sub-panel and
 * reports cloud save and load progress. When shown, it registers itself with GooglePlayGameManager
 * as the save/load listener, and the On... callbacks switch the wait, finish and error overlays as
 * progress is reported. Opening and closing slide the panel with DOTween between y -40 and y
 * -1550, and the object is only deactivated once the slide out has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

public class SettingPanel : MonoBehaviour, GooglePlayGameManager.LoadSaveGameListener
    {
        public RectTransform panel;
        public GameObject languageSettingGameObject;
		public RectTransform languageSettingPanel;
        public GameObject waitSavePanel;
        public GameObject waitLoadPanel;
        public GameObject errorPanel;
        public GameObject finishSavePanel;
        public GameObject finishLoadPanel;
        public Text bgmText;
        public Image musicImage;
        public Sprite musicOnSprite;
        public Sprite musicOffSprite;
        public Text soundText;
        public Image soundImage;
        public Sprite soundOnSprite;
        public Sprite soundOffSprite;
        public LocalizedString musicOnString;
        public LocalizedString musicOffString;
        public LocalizedString soundFxOnString;
        public LocalizedString soundFxOffString;

        public void Show()
        {
            // Every status overlay is reset on each opening so a message from the last save or
            // load does not linger.
            waitSavePanel.gameObject.SetActive(false);
            waitLoadPanel.gameObject.SetActive(false);
            errorPanel.gameObject.SetActive(false);
            finishSavePanel.gameObject.SetActive(false);
            finishLoadPanel.gameObject.SetActive(false);
            GooglePlayGameManager.Instance.SetLoadSaveGameListener(this);

            SoundManager.Instance.PlayOpenWindowSound();

            // Labels are refreshed before the object is activated so its first visible frame
            // already shows the right state.
            UpdateBgm();
            UpdateSound();

            gameObject.SetActive(true);
            panel.DOAnchorPosY(-40, GameContants.Values.PANEL_MOVE_UP_TIME);
        }

        public void Hide()
        {
            // Deactivating in OnComplete lets the slide out play before the object turns off.
            panel.DOAnchorPosY(-1550, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
            {
                gameObject.SetActive(false);                
            });
        }

		/// <summary>
		/// The main panel slides away but stays active, so HideLanguageSettingPanel can slide it
		/// straight back.
		/// </summary>
		public void ShowLanguageSettingPanel() {
			languageSettingGameObject.SetActive (true);
			languageSettingPanel.DOAnchorPosY(-40, GameContants.Values.PANEL_MOVE_UP_TIME);
			panel.DOAnchorPosY(-1550, GameContants.Values.PANEL_MOVE_DOWN_TIME);
		}

		public void HideLanguageSettingPanel() {
			panel.DOAnchorPosY(-40, GameContants.Values.PANEL_MOVE_UP_TIME);
			// Only the language object is deactivated, once its own slide has finished.
			languageSettingPanel.DOAnchorPosY(-1550, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>				
				{
					languageSettingGameObject.SetActive (false);
				});
		}

        private void UpdateBgm()
        {
            var active = MusicManager.Instance.IsVolumeOn();
            // The LocalizedString is converted to the current language's text when assigned.
            bgmText.text =  active ? musicOnString : musicOffString ;
            musicImage.sprite = active ? musicOnSprite : musicOffSprite;
        }

        private void UpdateSound()
        {
            var active = SoundManager.Instance.IsVolumeOn();
			soundText.text = active ? soundFxOnString :soundFxOffString;
            soundImage.sprite = active ? soundOnSprite : soundOffSprite;
        }

        public void ClickBgm()
        {
            // Label and icon are read back from the manager after toggling, so they follow its
            // real state.
            MusicManager.Instance.SwitchVolume();
            UpdateBgm();
        }

        public void ClickSound()
        {
            SoundManager.Instance.SwitchVolume();
            UpdateSound();
        }

        public void ClickRate()
        {
        }

        public void ClickShare()
        {
            MobileHelper.ShareGame();
            AnalyticHelper.TrackClickShareFromSetting();
        }

        public void ClickAbout()
        {
        }

        public void ClickContact()
        {
            MobileHelper.SendEmail();
        }

        public void RestartGame()
        {                        
            // The play count is reset before the party loading screen starts.
            MonetizationManager.Instance.ResetPlayCount();
            GameManager.Instance.StartPartyLoadingScreen();            
        }

        public void CloudSave()
        {
            GooglePlayGameManager.Instance.SaveToCloud();
        }

        public void ShowCloudSave()
        {
            GooglePlayGameManager.Instance.ShowCloudSave();
        }

        public void OnWaitedSave()
        {
            waitSavePanel.gameObject.SetActive(true);
        }

        public void OnWaitedLoad()
        {
            waitLoadPanel.gameObject.SetActive(true);
        }

        public void OnFinishedSave()
        {
            Debug.Log("finish save");
            // The save success message hides itself after 0.5 seconds through a one-callback
            // DOTween sequence, with SetDelay postponing the whole sequence.
            waitSavePanel.gameObject.SetActive(false);
            finishSavePanel.gameObject.SetActive(true);

            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                finishSavePanel.gameObject.SetActive(false);
            }).SetDelay(0.5f).Play();
        }

        public void OnFinishedLoad()
        {
            // The load success message has no timer and stays up until the next Show resets it.
            waitLoadPanel.gameObject.SetActive(false);
            finishLoadPanel.gameObject.SetActive(true);
        }

        public void OnFailure()
        {
            // Both wait overlays are cleared because a failure can end either a save or a load;
            // the error message shows for one second.
            waitSavePanel.gameObject.SetActive(false);
            waitLoadPanel.gameObject.SetActive(false);
            errorPanel.gameObject.SetActive(true);

            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                errorPanel.gameObject.SetActive(false);
            }).SetDelay(1f).Play();
        }
}
