/*
 * Shows the gold earned while away and slides the panel up; Hide slides it to -1600 and
 * deactivates it after the tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OfflineGoldPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text goldText;
    public Button doubleCoinButton;

    public void Show(long bonusGold)
    {
        goldText.text = GameContants.NumberToString(bonusGold);
        // Doubling needs a reward video, so the button is enabled only when one is available at
        // the moment the panel shows.
        doubleCoinButton.interactable = MonetizationManager.Instance.IsRewardVideoAvailable();
        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
