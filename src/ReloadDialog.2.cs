using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation dialog for paying gold to reload the hero offers. The price grows with the reload
/// count and the current floor.
/// </summary>
public class ReloadDialog : MonoBehaviour
{
    public Text costText;
    public RectTransform dialogPanel;
    public Button yesButton;

    public void ReloadHeroes()
    {
        // The price is recalculated here rather than stored from Show, so it uses the same inputs
        // read at that time.
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int price = GameContants.GetReloadPrice(savedGame.GetReloadCount(), savedGame.GetCurrentFloor());
        savedGame.ModifyGold(-price);
        // The count rises after paying, so the next reload is priced at the next step.
        savedGame.IncreaseReloadCount();
        GameManager.Instance.GetCastle().RefreshHero();
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
        GameManager.Instance.GetCurrentScreen<PartyScreen>().SetEnableHireAllButton(true);
    }

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        gameObject.SetActive(true);
        dialogPanel.DOAnchorPosY(-60f, GameContants.Values.PANEL_MOVE_UP_TIME, true);
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int price = GameContants.GetReloadPrice(savedGame.GetReloadCount(), savedGame.GetCurrentFloor());
        // Needs strictly more gold than the price, so a player holding exactly the price cannot
        // reload.
        yesButton.interactable = (price < savedGame.GetGold());
        costText.text = string.Format("{0}", GameContants.NumberToString(price));
    }

    public void Hide()
    {
        dialogPanel.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
