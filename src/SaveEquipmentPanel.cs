/*
 * Shows a brief confirmation with the hero's animation. Show slides the panel to y 25 over 0.35
 * seconds and queues a sequence that calls Hide after 0.85 seconds, so the panel closes on its
 * own.
 */
using UnityEngine;
using DG.Tweening;

public class SaveEquipmentPanel : MonoBehaviour {

    [SerializeField]
    private RectTransform panel;
    [SerializeField]
    private ImageAnimation heroAnimation;

    public void Show(string heroClass) {
        heroAnimation.sprites = GameManager.Instance.GetHeroSprite(heroClass);
        gameObject.SetActive(true);
        panel.DOAnchorPosY(25, 0.35f, true);
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() => {
            Hide();
        });
        sequence.SetDelay(0.85f);
        sequence.Play();
    }

    public void Hide() {
        panel.DOAnchorPosY(-330, 0.35f, true).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
