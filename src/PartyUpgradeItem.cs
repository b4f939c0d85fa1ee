/*
 * One row of the party upgrade list, bound to a single upgrade item. InitData must run first: it
 * stores the item and the panel's listener, then RefreshData fills the value and UpdatePrice sets
 * both prices and button states from the saved gold and upgrade level. Buying with gold goes
 * through LevelUpGoldButton, which refreshes this row and the party screen and tells the listener.
 * MaxLevel instead starts a store purchase for the upgrade's product.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyUpgradeItem : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private Text upgradeNameText;
    [SerializeField] private Text valueText;
    [SerializeField] private ContentSizeFitter contentSizeFitterText;
    [SerializeField] private Button upgradeGoldButton;
    [SerializeField] private Text maxGoldText;
    [SerializeField] private Button upgradeIAPButton;
    [SerializeField] private Text maxIAPText;

    private UpgradeItem upgradeItem;
    private PartyUpgradePanel.PartyUpgradePanelListener listener;

    public void InitData(UpgradeItem upgradeItem, PartyUpgradePanel.PartyUpgradePanelListener listener)
    {
        this.upgradeItem = upgradeItem;
        this.listener = listener;
        icon.sprite = upgradeItem.icon;
        upgradeNameText.text = upgradeItem.GetDescription();
        RefreshData();
    }

    public bool IsThisUpgrade(string type)
    {
        return upgradeItem.GetUpgradeType().Equals(type);
    }

    public void RefreshData()
    {
        valueText.text = upgradeItem.GetBeforeValue();
        UpdatePrice();
    }

    public void UpdatePrice()
    {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        long gold = savedGame.GetGold();

        // The price depends on the saved level, so it is recomputed on each refresh rather than
        // stored.
        long price = GameContants.GetUpgradePrice(upgradeItem.GetUpgradeType(), savedGame.GetUpgradeLevel(upgradeItem.GetUpgradeType()));

        maxGoldText.text = string.Format("{0}", GameContants.NumberToString(price));

        string iapProductId = PurchaseManager.ProductId.GetProductID(upgradeItem.GetUpgradeType());
        string iapPrice = PurchaseManager.Instance.GetProductPrice(iapProductId);
        Debug.Log("iapPrice: " + iapPrice);
        maxIAPText.text = string.Format("{0}", iapPrice);
        // The store button can be pressed only once the purchase manager reports it is
        // initialized.
        upgradeIAPButton.interactable = PurchaseManager.Instance.IsInitialized();

        // At the max level, both buy buttons are hidden.
        bool isBelowMaxLevel = savedGame.GetUpgradeLevel(upgradeItem.GetUpgradeType()) < GameContants.GetMaxUpgradeLevel(upgradeItem.GetUpgradeType());
        upgradeGoldButton.gameObject.SetActive(isBelowMaxLevel);
        upgradeIAPButton.gameObject.SetActive(isBelowMaxLevel);

        // Gold is compared with the price for the next level; for example, 900 gold against a
        // price of 1000 leaves the button visible but disabled.
        upgradeGoldButton.interactable = (gold >= price);

        upgradeNameText.text = upgradeItem.GetDescription();
    }

    public void LevelUpGoldButton() {
        string type = upgradeItem.GetUpgradeType();
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        // The save decides whether the upgrade is allowed, and nothing changes when it refuses.
        if (savedGame.CanUpgradeThisPartyUpgrade(type))
        {
            savedGame.LevelUpUpgrade(type);
            RefreshData();
            GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshNumber();
            SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
            // Tracked after LevelUpUpgrade, so analytics receive the new level.
            AnalyticHelper.TrackUpgradeParty(type, (int)savedGame.GetUpgradeLevel(type));
            // The listener is notified only after a successful gold upgrade.
            listener.OnPurchasedUpgrade();
        }
    }

    public void MaxLevel() {
        string productId = PurchaseManager.ProductId.GetProductID(upgradeItem.GetUpgradeType());
        PurchaseManager.Instance.BuyProductID(productId);
    }
}
