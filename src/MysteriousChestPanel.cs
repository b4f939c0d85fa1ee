/*
 * Lets the player pick a tier for a mysterious chest of one equipment type and shows its gold and
 * gem prices. Show sets the rank and type, then UpdateData recomputes the labels, prices and
 * button states. NextRank and PreviousRank change the rank and refresh the same way. Prices are
 * kept in fields so callers can read them through the getters after an update.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class MysteriousChestPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text tierLimitText;
    public Text descriptionText;
    public Button nextButton;
    public Button previousButton;
    public Button openButton;
    public Text goldPriceText;
    public Text gemPriceText;
    public LocalizedString localizedTierString;
    public LocalizedString localizedChertDescriptionString;


    /// <summary>
    /// Last prices computed by UpdateData for the current rank and type.
    /// </summary>
    private long goldPrice;
    private int gemPrice;
    /// <summary>
    /// Zero-based and displayed as rank + 1, so rank 0 reads as tier 1.
    /// </summary>
    private int rank;
    private string equipmentType;

    public long GetGoldPrice()
    {
        return goldPrice;
    }

    public int GetGemPrice()
    {
        return gemPrice;
    }

    public int GetCurrentRank()
    {
        return rank;
    }

    public void Show(string equipmentType, bool resetRank)
    {
        if (resetRank)
        {
            this.rank = 0;
        }

        // Rings ignore resetRank because their rank follows the current universe: universe 3 gives
        // rank 2. UpdateData also hides the rank arrows for rings.
        if (equipmentType.Equals(GameContants.EquipmentSubType.Ring.Value))
        {
            this.rank = GameDataManager.Instance.GetNewSavedGame().currentUniverse - 1;
        }

        this.equipmentType = equipmentType;
        UpdateData();
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-780, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Steps up while rank is below 20; UpdateData disables the next button from rank 19.
    /// </summary>
    public void NextRank()
    {
        if (rank < 20)
        {
            rank++;
            UpdateData();
        }
    }

    public void PreviousRank()
    {
        if (rank > 0)
        {
            rank--;
            UpdateData();
        }

    }

    private void UpdateData()
    {
        // Ring status hides the arrows and is also passed to both price lookups.
        bool ring = equipmentType.Equals(GameContants.EquipmentSubType.Ring.Value);

        nextButton.gameObject.SetActive(!ring);
        previousButton.gameObject.SetActive(!ring);

        LocalizedString tier = "equipment_shop_menu_tier";

        tierLimitText.text = tier.ToString().Replace("{TIER_LEVEL}", (rank + 1).ToString());

        LocalizedString shopMenuMysteriousChest = "equipment_shop_menu_mysterious_chest_description";
        descriptionText.text = shopMenuMysteriousChest.ToString().Replace("{EQUIPMENT}", GameContants.GetLocalizedEquipmentType(equipmentType));

        goldPrice = GameContants.GetMysteriousChestGoldPrice(rank, ring);
        goldPriceText.text = string.Format("{0}", GameContants.NumberToString(goldPrice));

        gemPrice = GameContants.GetMysteriousChestGemPrice(rank, ring);
        gemPriceText.text = string.Format("{0}", gemPrice);

        // Only the gold price is compared with the player's gold; the gem price does not affect
        // this button.
        openButton.interactable = goldPrice <= GameDataManager.Instance.GetNewSavedGame().GetGold();

        nextButton.interactable = rank < 19;
        previousButton.interactable = rank > 0;

        Debug.Log("rank: " + rank);
    }


}
