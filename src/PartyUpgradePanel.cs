/*
 * Lists the party upgrades by binding each configured UpgradeItem to its matching child item view
 * at Awake, with this panel passed in as the listener. When any item reports a purchase through
 * the listener interface, every item refreshes, so the whole list stays current.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

public class PartyUpgradePanel : MonoBehaviour, PartyUpgradePanel.PartyUpgradePanelListener
{
	[SerializeField]
	private RectTransform panel;

	[SerializeField]
	private RectTransform upgradeItemPanel;

	[SerializeField]
	private List<UpgradeItem> upgradeItem;

	private List<PartyUpgradeItem> partyUpgradeItems;

	private void Awake()
    {
		partyUpgradeItems = new List<PartyUpgradeItem>();
		// upgradeItemPanel needs at least as many children as there are upgradeItem entries, each
		// with a PartyUpgradeItem; entry i goes to child i.
		for (int i = 0; i != upgradeItem.Count; i++)
        {
			Transform item = upgradeItemPanel.GetChild(i);
			PartyUpgradeItem partyUpgradeItem = item.GetComponent<PartyUpgradeItem>();
			partyUpgradeItem.InitData(upgradeItem[i], this);
			partyUpgradeItems.Add(partyUpgradeItem);
		}

		Debug.Log("partyUpgradeItems: " + partyUpgradeItems.Count);
	}

	public void UpdatePartyUpgradeItem()
    {
		// Returns early if Show runs before Awake has built the list.
		if (partyUpgradeItems == null)
        {
			return;
        }

		Debug.Log("partyUpgradeItems: " + partyUpgradeItems.Count);

		for (int i = 0; i != partyUpgradeItems.Count; i++)
        {
			PartyUpgradeItem item = partyUpgradeItems[i];
			item.RefreshData();
        }
    }

    public void Show()
	{
		SoundManager.Instance.PlayOpenWindowSound();

		UpdatePartyUpgradeItem();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-110f, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void Hide()
	{
		panel.DOAnchorPosY(-1800f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {
			gameObject.SetActive(false);
		});
	}

    /// <summary>
    /// Explicit implementation, so it can only be reached through the listener interface handed to
    /// the items.
    /// </summary>
    void PartyUpgradePanel.PartyUpgradePanelListener.OnPurchasedUpgrade()
    {
		UpdatePartyUpgradeItem();
	}

    public interface PartyUpgradePanelListener
    {
		void OnPurchasedUpgrade();
    }
}
