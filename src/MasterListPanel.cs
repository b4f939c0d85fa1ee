/*
 * Activates the panel and slides it to y 0 over a quarter second when shown. Hide slides it to
 * -850 and deactivates the object only once that tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MasterListPanel : MonoBehaviour
{
    public RectTransform panel;
    public Button closeButton;

    public void Show()
    {
        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, 0.25f, true);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-850, 0.25f, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
