/*
 * Shows the end-of-run screen. Show records play time and the death floor for analytics, switches
 * the music to the game-over track after a one-second pause, fills in the gold summary and slides
 * the panel up. QuitGameplay slides it back down, applies the run's bonus gold and ends the game.
 * UpdateCountdownBeforeRestart rewrites the restart label with a seconds counter.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text earnedExpText;
    public Text earnedGoldText;
    public Text earnedMoreGoldText;
    public Text totalMinText;
    public Text restartText;
    public GameObject earnedMoreGoldButton;
    public GameObject noGoldButton;
    public GameObject restartButton;

    private void Restart()
    {
        GameManager.Instance.RestartGame();
    }

    public void SetEnabled(bool enable)
    {
        gameObject.SetActive(enable);
        Debug.Log("SetEnabled: " + enable);

        if (enable)
        {
            UpdateSummary();
        }

    }

    private void UpdateTotalPlayTime()
    {
        // Each call of Show adds this play time to the monetization total again.
        double totalTimePlayed = GameplayManager.Instance.GetTotalPlayTime();
        MonetizationManager.Instance.IncreaseTotalPlayTime(totalTimePlayed);
        AnalyticHelper.TrackTotalPlayTime(totalTimePlayed);
        double totalAfterShowAd = MonetizationManager.Instance.GetTotalMinAfterShowAd();
        totalMinText.text = totalAfterShowAd.ToString();
    }

    public void Show()
    {
        UpdateTotalPlayTime();
        I2.Loc.LocalizedString LzRestart = "gameplay_menu_restart";
        restartText.text = LzRestart.ToString();

        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();

        int floor = savedGame.GetCurrentFloor();
        int universe = savedGame.currentUniverse;

        AnalyticHelper.TrackDieAtFloor(floor, universe);

        MusicManager.Instance.FadeOut(1f);
        // The sequence waits one second, the same length as the fade-out above, before setting the
        // game-over track and fading it in.
        Sequence delay = DOTween.Sequence();
        delay.AppendCallback(() => {
            MusicManager.Instance.SetTrack(GameContants.BGMNames.BGM_GAME_OVER.Value);
            MusicManager.Instance.FadeIn(1f);
        });
        delay.SetDelay(1);
        delay.Play();


        UpdateSummary();

        gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        // The object is activated first so the slide-down tween plays before OnComplete
        // deactivates it.
        gameObject.SetActive(true);
        panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void UpdateSummary()
    {
        long earnedGold = GameDataManager.Instance.GetNewSavedGame().GetEarnedGold();
        long earnedBonusGold = GameDataManager.Instance.GetNewSavedGame().GetBonusGold();
        // Shows the earned gold followed by the bonus gold in green brackets, both formatted by
        // NumberToString.
        earnedGoldText.text = string.Format("{0}<color=#00FF00>(+{1})</color>", GameContants.NumberToString(earnedGold), GameContants.NumberToString(earnedBonusGold));
     }

    public void DoubleGold()
    {
    }

    private void AddDoubleGold()
    {
    }

    public void QuitGameplay()
    {
        Hide();

        SoundManager.Instance.Play("sell_buy_item");
        GameDataManager.Instance.GetNewSavedGame().SpendFreeBuff();
        
        // Bonus gold is applied before the gold text refresh, so the gameplay screen shows a total
        // that includes it.
        GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
        GameManager.Instance.GetCurrentScreen<GameplayScreen>().UpdateGoldText();
        MonetizationManager.Instance.HideAdmobBanner();
        GameManager.Instance.EndGame();
    }

    public void UpdateCountdownBeforeRestart(int countdown) {
        I2.Loc.LocalizedString LzRestart = "gameplay_menu_restart";
        // For example, a countdown of 3 gives the localized restart word followed by "(3)".
        restartText.text = string.Format("{0}({1})", LzRestart.ToString(), countdown);
    }
}
