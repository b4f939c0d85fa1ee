using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the icon of an artifact unlocked from a boss, sliding in from below.
/// </summary>
public class UnlockArtifactPanel : MonoBehaviour
{
    public RectTransform panel;
    public Image artifactImage;

    public void Show(string bossKey, int artifactIndex)
    {
        var bossData = GameDataManager.Instance.GetBossData(bossKey);
        var bossEquipment = GameDataManager.Instance.GetBossEquipment(bossKey);
        // The artifact index must be within the boss equipment icon array, or this throws.
        artifactImage.sprite = bossEquipment.icons[artifactIndex];
        gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        // This panel hides further down than the tooltip, at -1600.
        panel.DOAnchorPosY(-1600, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
