/*
 * Confirms a paid reroll of the castle heroes. Show computes the price from the reload count and
 * current floor, and enables the yes button only when that price is below the player's gold.
 * ReloadHeroes charges the same price, counts the reload, and refreshes the castle heroes, the
 * gold display and the hire-all button.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ReloadDialog : MonoBehaviour {
    public Text costText;
    public RectTransform dialogPanel;

    public Button yesButton;

	public void ReloadHeroes() {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();

        // Computed before IncreaseReloadCount so it matches the price Show displayed; the next
        // Show uses the raised count.
        int price = GameContants.GetReloadPrice(savedGame.GetReloadCount(), savedGame.GetCurrentFloor());
        savedGame.ModifyGold(-price);
        savedGame.IncreaseReloadCount();

        // save and reload heroes in castle
        GameManager.Instance.GetCastle().RefreshHero();

        // update gold
        GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();

        // allow recruit free hero
        GameManager.Instance.GetCurrentScreen<PartyScreen>().SetEnableHireAllButton(true);
    }

    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();

        gameObject.SetActive(true);
        dialogPanel.DOAnchorPosY(-60f, GameContants.Values.PANEL_MOVE_UP_TIME, true);

        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int price = GameContants.GetReloadPrice(savedGame.GetReloadCount(), savedGame.GetCurrentFloor());
        // Strictly less than: with a price of 500 and exactly 500 gold, the button stays disabled.
        yesButton.interactable = price < savedGame.GetGold();
        costText.text = GameContants.NumberToString(price);
    }

    public void Hide() {
        dialogPanel.DOAnchorPosY(-1800f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => { 
            gameObject.SetActive(false); 
        });
    }
}
