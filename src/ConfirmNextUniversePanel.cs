/*
 * Slides a confirmation panel up to y 0 with the open-window sound, and down to y -1600, where it
 * is deactivated once the slide ends.
 */
using DG.Tweening;
using UnityEngine;

public class ConfirmNextUniversePanel : MonoBehaviour
{
    public RectTransform panel;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
