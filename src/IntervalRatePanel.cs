/*
 * Decides from the play count and progress whether to prompt for a rating, and handles the
 * prompt's buttons. Show tracks the event and slides the panel in. RateNow and DontShowAgain both
 * disable later prompts, and RateNow also opens the game rating.
 */
using DG.Tweening;
using UnityEngine;

public class IntervalRatePanel : MonoBehaviour {

    public RectTransform panel;

    public bool ShouldShow() {

        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int count = savedGame.GetPlayTimeCounts();

        // Never prompts when rating is disabled, when the highest floor reached is below 21, or
        // when the play count is 0.
        if (!savedGame.IsRateEnable() || savedGame.GetMaxReachFloor() < 21 || count == 0) {
            return false;
        }

        // Prompts on every eighth play: counts 8 and 16 return true, 12 returns false.
        return (count % 8) == 0;
    }

    public void Show() {
        AnalyticHelper.TrackShowRateFromInterval();
        Debug.Log("show interval rate");
        SoundManager.Instance.PlayOpenWindowSound();
        gameObject.SetActive(true);
        panel.DOAnchorPosY(-35f, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide() {
        panel.DOAnchorPosY(-1700f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => {

            gameObject.SetActive(false);
        });
    }

    public void RateNow() {
        AnalyticHelper.TrackClickRateFromInterval();
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();

        if (savedGame.IsRateEnable()) {
            savedGame.SetEnableRate(false);
        }

        // Opens the rating whether or not rating was still enabled.
        MobileHelper.RateGame();
    }

    public void DontShowAgain() {
        AnalyticHelper.TrackClickDontShowRateAgainFromInterval();
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        savedGame.SetEnableRate(false);
    }
}
