/*
 * Hire confirmation panel for one castle hero. Show stores the hero, disables touching castle
 * heroes, fills the localized question, name, price and animation, and slides the panel in. The
 * hire button is enabled only when gold covers the price and the party is not full. Hire saves the
 * slot and gold change, restores the party screen's controls, removes the hero from the castle,
 * auto-equips the new slot and then calls Hide. Hide clears the hero, slides the panel to -1800
 * and re-enables castle touch once the slide-out completes.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HirePanel : MonoBehaviour {

    public RectTransform panel;
    public Image background;

    private Hero selectedHero;

    public Text hireHeroText;

    public Text heroNameText;
    public Text hirePriceText;

    public ImageAnimation heroAnimation;

    public Button hireButton;
    public Button closeButton;

    private UnityAction hireTutorialCallback;

    public void SetHireTutorialCallback(UnityAction _hireTutorialCallback) {
        hireTutorialCallback = _hireTutorialCallback;
        // Appends to any listeners already on the button, so each call adds one more callback.
        hireButton.onClick.AddListener(hireTutorialCallback);
    }

    public void SetEnableHireButton(bool enableClick) {
        hireButton.interactable = enableClick;
    }

    public void SetEnableCloseButton(bool enableClick) {
        closeButton.interactable = enableClick;
    }

    public void SetActiveBackground(bool active) {
		background.DOFade(active ? 0.85f : 0f, 0.01f);
        background.enabled = active;
    }

    public void Show(Hero selectedHero) {
        this.selectedHero = selectedHero;
        GameManager.Instance.GetCastle().SetEnableTouchHero(false);
        gameObject.SetActive(true);
        int heroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(selectedHero.heroClass);
        int hirePrice = (int)GameContants.GetHirePrice(selectedHero.heroClass, heroLevel);

        LocalizedString questFormat = "hire_menu_do_you_want_to_hire";
        // The hero's class replaces the {HERO_CLASS} placeholder in the translated question.
        hireHeroText.text = questFormat.ToString().Replace("{HERO_CLASS}", selectedHero.heroClass);
        heroNameText.text = selectedHero.GetHeroName();
        hirePriceText.text = GameContants.NumberToString(hirePrice);
        heroAnimation.sprites = selectedHero.spriteAnimation.sprites;
        // Both conditions must hold: enough gold and at least one free party slot.
        hireButton.interactable = (hirePrice <= GameDataManager.Instance.GetNewSavedGame().GetGold()) && !GameDataManager.Instance.GetNewSavedGame().IsPartyFull();
        panel.DOAnchorPosY(-60f, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hire() {
        NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();
        // The returned slot index tells AutoEquip below which party member to equip.
        int heroIndex = newSavedGame.AssignHeroToPartySlot(selectedHero.heroClass, selectedHero.GetHeroName());

        int heroLevel = newSavedGame.GetHeroLevel(selectedHero.heroClass);
        // The price is recomputed from the saved level rather than taken from the value shown by
        // Show.
        long hirePrice = GameContants.GetHirePrice(selectedHero.heroClass, heroLevel);
        newSavedGame.ModifyGold(-hirePrice);

        PartyScreen partyScreen = GameManager.Instance.GetCurrentScreen<PartyScreen>();
        partyScreen.RefreshNumber();
        partyScreen.SetEnableMainControlButton(true);
        partyScreen.HideBlackBackground();

        GameManager.Instance.GetCastle().RemoveHeroFromCastle(selectedHero);
        GameManager.Instance.GetCastle().RefreshWarpGate();

        GameDataManager.Instance.GetSavedInventory().AutoEquip(heroIndex, selectedHero.heroClass);

        Hide();
    }

    public void Hide() {
        // Cleared at once, so Hire cannot be called again until Show supplies a new hero.
        selectedHero = null;
        panel.DOAnchorPosY(-1800f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => {

            // Castle touch is restored only after the panel has finished sliding out.
            GameManager.Instance.GetCastle().SetEnableTouchHero(true);
            gameObject.SetActive(false);
        });
    }
}
