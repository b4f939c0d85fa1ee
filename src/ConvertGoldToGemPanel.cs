/*
 * Lets the player pick a multiple of a fixed gold-to-gem rate and convert. gemIndex is that
 * multiple: it starts at 1 on Show and never drops below 1. Every change refreshes the gem amount
 * and gold price, and the button is enabled only while the player's gold covers the price.
 * ConvertNow moves the gold and gems, refreshes the party screen numbers and re-checks
 * affordability.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ConvertGoldToGemPanel : MonoBehaviour
{
    /// <summary>
    /// Multiplier for both amounts: 3 means three times CONVERT_GOLD_TO_GEM_GEM_PER_GOLD gems for
    /// three times CONVERT_GOLD_TO_GEM_GOLD_PRICE gold.
    /// </summary>
    private int gemIndex;

    public RectTransform panel;

    public Text gemText;

    public Text convertNowText;
    public Button convertNowButton;

    public void Show()
    {
        this.gemIndex = 1;
        UpdateGemText();
        UpdateConversionPrice();
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-80, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void NextGem()
    {
        // There is no upper limit; the price keeps rising and the button disables once the
        // player's gold no longer covers it.
        this.gemIndex++;
        UpdateGemText();
        UpdateConversionPrice();
    }

    public void PreviouseGem()
    {
        this.gemIndex--;
        // Clamps at 1, so pressing previous at 1 keeps the amount at one unit.
        if (gemIndex <= 1)
        {
            gemIndex = 1;
        }

        UpdateGemText();
        UpdateConversionPrice();
    }

    private void UpdateGemText()
    {
        this.gemText.text = GameContants.NumberToString(GameContants.Values.CONVERT_GOLD_TO_GEM_GEM_PER_GOLD * this.gemIndex);
    }

    private void UpdateConversionPrice()
    {
        int conversionPrice = GameContants.Values.CONVERT_GOLD_TO_GEM_GOLD_PRICE * this.gemIndex;
        string conversionPriceString = GameContants.NumberToString(conversionPrice);
        this.convertNowText.text = ((I2.Loc.LocalizedString)"gold_to_gem_menu_convert_now").ToString().Replace("{CONVERT_PRICE}", conversionPriceString);

        convertNowButton.interactable = conversionPrice <= GameDataManager.Instance.GetNewSavedGame().GetGold();
    }

    public void ConvertNow()
    {
        int goldAmount = GameContants.Values.CONVERT_GOLD_TO_GEM_GOLD_PRICE * this.gemIndex;
        int gemAmount = GameContants.Values.CONVERT_GOLD_TO_GEM_GEM_PER_GOLD * this.gemIndex;

        GameDataManager.Instance.GetNewSavedGame().ModifyGold(-goldAmount);
        GameDataManager.Instance.GetNewSavedGame().ModifyGem(gemAmount);

        SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshNumber();
        // Re-checks the button against the reduced gold, so the same amount cannot be converted
        // again without enough gold left.
        UpdateConversionPrice();
    }
}
