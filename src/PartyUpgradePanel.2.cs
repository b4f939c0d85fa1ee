using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one item view per upgrade entry and refreshes every item after any purchase, because gold
/// spent on one upgrade can change what the others can afford.
/// </summary>
public class PartyUpgradePanel : MonoBehaviour, PartyUpgradePanel.PartyUpgradePanelListener
{
    [SerializeField] private RectTransform panel;
    [SerializeField] private RectTransform upgradeItemPanel;
    [SerializeField] private List<UpgradeItem> upgradeItem;

    private List<PartyUpgradeItem> partyUpgradeItems;

    private void Awake()
    {
        partyUpgradeItems = new List<PartyUpgradeItem>();
        // Child order under the item panel must match the order of the upgrade list. The panel
        // needs at least as many children as list entries.
        for (int i = 0; i != upgradeItem.Count; i++)
        {
            Transform childTransform = upgradeItemPanel.GetChild(i);
            PartyUpgradeItem partyUpgradeItem = childTransform.GetComponent<PartyUpgradeItem>();
            // The panel passes itself as the listener, so a purchase in any item calls back here.
            partyUpgradeItem.InitData(upgradeItem[i], this);
            partyUpgradeItems.Add(partyUpgradeItem);
        }
    }

    public void UpdatePartyUpgradeItem()
    {
        for (int i = 0; i != partyUpgradeItems.Count; i++)
        {
            PartyUpgradeItem partyUpgradeName = partyUpgradeItems[i];
            partyUpgradeName.RefreshData();
        }
    }

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide()
    {
        // The hide tween uses the move-up duration rather than the move-down one. Deactivation
        // waits for the tween to finish.
        panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// A purchase in one item refreshes every item, since the shared gold balance affects all the
    /// price buttons.
    /// </summary>
    void PartyUpgradePanelListener.OnPurchasedUpgrade()
    {
        UpdatePartyUpgradeItem();
    }

    public interface PartyUpgradePanelListener
    {
        void OnPurchasedUpgrade();
    }
}
