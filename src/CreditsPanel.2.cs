using DG.Tweening;
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
    public RectTransform panel;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();

        gameObject.SetActive(true);

        // The panel slides up to -70 and back down to -1800 when hidden.
        panel.DOAnchorPosY(-70, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
