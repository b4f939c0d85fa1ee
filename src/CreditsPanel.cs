/*
 * Slides the credits panel up to y -70 with the open-window sound, and back down to y -1800, where
 * it is deactivated after the slide ends.
 */
using DG.Tweening;
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
    public RectTransform panel;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-70, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
