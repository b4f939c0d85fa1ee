/*
 * Confirmation dialog for hiring one selected hero. Show fades in the background, fills the class
 * and price, enables Hire only if the saved gold covers the price, and slides the panel in. Hire
 * assigns the hero to a party slot, deducts the price, refreshes the party screen, removes the
 * hero from the castle and auto-equips the returned slot. It then slides the panel out and hides
 * the background.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HireDialog : MonoBehaviour {

    public RectTransform panel;
    public Image background;

    private Hero selectedHero;

    public Text hireHeroText;

    public Text hirePriceText;
    public Image heroSprite;

    public Button hireButton;

    private UnityAction hireTutorialCallback;

    public void SetHireTutorialCallback(UnityAction _hireTutorialCallback) {
        hireTutorialCallback = _hireTutorialCallback;
        // Appends to any listeners already on the button, so each call adds one more callback.
        hireButton.onClick.AddListener(hireTutorialCallback);
    }

    public void SetEnableClick(bool enableClick) {
        hireButton.interactable = enableClick;
    }

    public void SetActiveBackground(bool active) {
        // Fades almost instantly to 0.85 alpha or to transparent, and enables or disables the
        // Image to match.
        background.DOFade(active ? 0.85f : 0f, 0.01f);
        background.enabled = active;
    }

    public void Show(Hero selectedHero) {
        SetActiveBackground(true);
        this.selectedHero = selectedHero;
        gameObject.SetActive(true);
        int heroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(selectedHero.heroClass);
        int hirePrice = (int)GameContants.GetHirePrice(selectedHero.heroClass, heroLevel);
        hireHeroText.text = "Hire " + selectedHero.heroClass;
        hirePriceText.text = GameContants.NumberToString(hirePrice);
        hireButton.interactable = (hirePrice <= GameDataManager.Instance.GetNewSavedGame().GetGold());
        panel.DOAnchorPosY(25f, 0.35f);
    }

    public void Hire() {
        NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();
        // The returned slot index tells AutoEquip below which party member to equip.
        int heroIndex = newSavedGame.AssignHeroToPartySlot(selectedHero.heroClass, selectedHero.GetHeroName());

        int heroLevel = newSavedGame.GetHeroLevel(selectedHero.heroClass);
        // The price is recomputed from the saved level here rather than taken from the value shown
        // by Show.
        long hirePrice = GameContants.GetHirePrice(selectedHero.heroClass, heroLevel);
        newSavedGame.ModifyGold(-hirePrice);
        gameObject.SetActive(false);

        PartyScreen partyScreen = GameManager.Instance.GetCurrentScreen<PartyScreen>();
        partyScreen.RefreshNumber();

        GameManager.Instance.GetCastle().RemoveHeroFromCastle(selectedHero);
        GameManager.Instance.GetCastle().RefreshWarpGate();

        GameDataManager.Instance.GetSavedInventory().AutoEquip(heroIndex,selectedHero.heroClass);

        // Cleared before the slide-out, so Show must be called again before another Hire.
        selectedHero = null;
        panel.DOAnchorPosY(-220f, 0.35f).OnComplete(() => {

            SetActiveBackground(false);
            gameObject.SetActive(false);
        });
    }
}
