/*
 * Decides which merchant buttons to offer from the saved game and ad state, then slides the menu
 * up to -80. Hide slides it to -1800 and deactivates it after the tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MerchantMenuPanel : MonoBehaviour
{
    public RectTransform mainButtons;

    public Button closeButton;

    public GameObject nextUniverseButton;

    public GameObject freeBuffButton;

    public Button goldFactoryButton;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        nextUniverseButton.SetActive(GameDataManager.Instance.GetNewSavedGame().CanGoToNextUniverse());

        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        // The free buff needs both an available buff in the save and a reward video ready to play.
        bool canActiveFreeBuff = savedGame.IsFreeBuffAvailableToGet() && MonetizationManager.Instance.IsRewardVideoAvailable();
        freeBuffButton.SetActive(canActiveFreeBuff);

        // The gold factory is usable only after the offline gold bonus upgrade has at least one
        // level.
        goldFactoryButton.interactable = savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value) > 0;

        gameObject.SetActive(true);

        mainButtons.DOAnchorPosY(-80, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide()
    {
        mainButtons.DOAnchorPosY(-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void SetEnabledCloseButton(bool enable)
    {
        closeButton.interactable = enable;
    }
}
