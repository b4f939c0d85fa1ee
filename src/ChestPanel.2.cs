using DG.Tweening;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class ChestPanel : MonoBehaviour
{
    public RectTransform panel;
    public RectTransform ringPanel;
    public HorizontalScrollSnap scroll;
    public MysteriousChestPanel mysteriousChestPanel;
    public LegendaryChestPanel legendarychestPanel;
    public ChestEquipmentShopDetailPanel chestEquipmentDetailPanel;

    private Sequence hideSeq;
    private string equipmentKey;

    /// <summary>
    /// equipmentKey must be set by Show(string) before this runs, or Equals is called on null.
    /// </summary>
    bool IsRing()
    {
        return equipmentKey.Equals(GameContants.EquipmentSubType.Ring.Value);
    }

    public void Show(string equipmentKey)
    {
        // A hide tween still playing is killed, so its completion cannot deactivate the panel
        // after it has been shown again.
        if (hideSeq != null && hideSeq.IsPlaying())
        {
            hideSeq.Kill();
        }

        SoundManager.Instance.PlayOpenWindowSound();
        this.equipmentKey = equipmentKey;

        gameObject.SetActive(true);       

        // Rings have no legendary chest, so that panel stays hidden for them.
        bool isRing = IsRing();
        legendarychestPanel.gameObject.SetActive(isRing == false);
        if (isRing == false)
        {
            legendarychestPanel.Show(equipmentKey);
        }

        mysteriousChestPanel.Show(equipmentKey, true);

        panel.DOAnchorPosY(-20, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    /// <summary>
    /// Reopens the panel with the equipment key from the last Show(string) call.
    /// </summary>
    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();

        gameObject.SetActive(true);

        bool isRing = IsRing();
        legendarychestPanel.gameObject.SetActive(isRing == false);
        if (isRing == false)
        {
            legendarychestPanel.Show(equipmentKey);
        }

        mysteriousChestPanel.Show(equipmentKey, true);

        panel.DOAnchorPosY(-20, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1450, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public int GetCurrentMysteriousChestRank()
    {
        return mysteriousChestPanel.GetCurrentRank();
    }

    public long GetMysteriousChestGoldPrice()
    {
        return mysteriousChestPanel.GetGoldPrice();
    }

    public int GetMysteriousChestGemPrice()
    {
        return mysteriousChestPanel.GetGemPrice();
    }
}
