/*
 * Slides a rate prompt in and out. RateNow turns off the save's rate flag if it is still on, then
 * calls MobileHelper.RateGame in every case.
 */
using UnityEngine;
using DG.Tweening;

public class RatePanel : MonoBehaviour {

    public RectTransform panel;

    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();
        gameObject.SetActive(true);
        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide() {
        panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    public void RateNow() {
        NewSavedGame newSav = GameDataManager.Instance.GetNewSavedGame();
        if (newSav.IsRateEnable()) {
            newSav.SetEnableRate(false);
        }

        MobileHelper.RateGame();
    }
}
