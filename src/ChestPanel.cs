/*
 * Opens the chest shop for one equipment key. The mysterious chest panel is always shown, and the
 * legendary chest panel only when the key is not the ring subtype. Show(string) stores the key so
 * the parameterless Show can reopen the shop with the same key later. The rank and price getters
 * pass through to the mysterious chest panel.
 */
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
    
    private bool IsRing()
    {
        return equipmentKey.Equals(GameContants.EquipmentSubType.Ring.Value);
    }

    public void Show(string equipmentKey)
    {
        if (hideSeq != null && hideSeq.IsPlaying())
        {
            hideSeq.Kill();
        }

        SoundManager.Instance.PlayOpenWindowSound();
        this.equipmentKey = equipmentKey;
        this.gameObject.SetActive(true);

        bool isRing = IsRing();
        // For a ring, the legendary panel is deactivated and not refreshed; otherwise it is
        // activated and given the key.
        this.legendarychestPanel.gameObject.SetActive(!isRing);
        if (!isRing)
        {
            this.legendarychestPanel.Show(equipmentKey);
        }
        this.mysteriousChestPanel.Show(equipmentKey, true);

        this.panel.DOAnchorPosY(-20, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    /// <summary>
    /// Reuses the equipmentKey from the last Show(string) call, which must have run first because
    /// IsRing reads that key. Like Show(string), this stops a running hideSeq.
    /// </summary>
    public void Show()
    {
        if (hideSeq != null && hideSeq.IsPlaying())
        {
            hideSeq.Kill();
        }

        SoundManager.Instance.PlayOpenWindowSound();
        this.gameObject.SetActive(true);

        bool isRing = IsRing();
        this.legendarychestPanel.gameObject.SetActive(!isRing);
        if (!isRing)
        {
            this.legendarychestPanel.Show(equipmentKey);
        }
        this.mysteriousChestPanel.Show(equipmentKey, true);

        this.panel.DOAnchorPosY(-20, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        // The panel is deactivated only after it has slid down.
        hideSeq = DOTween.Sequence().Append(this.panel.DOAnchorPosY(-1450, GameContants.Values.PANEL_MOVE_DOWN_TIME)).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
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
