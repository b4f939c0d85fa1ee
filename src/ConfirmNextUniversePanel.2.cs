using DG.Tweening;
using UnityEngine;

public class ConfirmNextUniversePanel : MonoBehaviour
{
    public RectTransform panel;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();

        gameObject.SetActive(true);

        // The panel slides up to 0 and back down to -1600 when hidden.
        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
