/*
 * Draws up to four random heroes from the castle, shows their animations and the summed hire
 * price, and hires them all into the party at once. RandomHeroes makes the pick and then refreshes
 * the price, the row visibility and the animations. SeeNewHeroes slides the panel off, rerolls,
 * and slides it back. HireAll saves the party and gold change, updates the party screen and
 * removes the heroes from the castle. Show disables touching castle heroes, and Hide re-enables it
 * after the slide-out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System.Linq;

public class HireAllPanel : MonoBehaviour {

    [SerializeField]
    private RectTransform panel;

    [SerializeField]
    private List<ImageAnimation> heroAnimations;

    [SerializeField]
    private List<GameObject> heroRows;

    [SerializeField]
    private Text hirePriceText;

    private int hirePrice;

    private List<Hero> randomHeroes = new List<Hero>();

    private void RandomHeroes() {
        randomHeroes.Clear();

        System.Random random = new System.Random();
        // Orders a copy of the castle's list by random keys, so the castle's own list keeps its
        // order.
        List<Hero> availableHeroes = new List<Hero>(GameManager.Instance.GetCastle().GetAllHeroes()).OrderBy(x => random.NextDouble()).ToList();
        // Takes the first min(count, 4) shuffled heroes: 3 available gives 3, 10 available gives
        // 4. i and j always advance together.
        for (int i = 0, j = 0; j != availableHeroes.Count && i != 4; ++i, ++j) {
            randomHeroes.Add(availableHeroes[j]);
        }

        UpdateHirePrice();
        UpdateHeroRow();
        UpdateHeroAnimation();
    }

    private void UpdateHeroAnimation() {
        foreach (var heroAnimation in heroAnimations) {
            heroAnimation.gameObject.SetActive(false);
        }

        // Needs at least as many heroAnimations as picked heroes. Slots beyond the pick stay
        // hidden by the loop above.
        for (int i = 0; i != randomHeroes.Count; ++i) {
            Hero randomHero = randomHeroes[i];
            ImageAnimation heroAnimation = heroAnimations[i];
            heroAnimation.sprites = randomHero.spriteAnimation.sprites;
            heroAnimation.gameObject.SetActive(true);
        }
    }

    private void UpdateHeroRow() {
        int numberOfHero = randomHeroes.Count;
        // Shows the second row only for more than two heroes, such as 3 or 4. This method never
        // touches the first row.
        heroRows[1].SetActive(numberOfHero > 2);
    }

    private void UpdateHirePrice() {
        hirePrice = 0;

        for (int i = 0; i != randomHeroes.Count; ++i) {
            Hero randomHero = randomHeroes[i];
            int heroLevel = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(randomHero.heroClass);
            // Each hero's price comes from its class and saved level. The prices are summed as
            // ints.
            hirePrice += (int)GameContants.GetHirePrice(randomHero.heroClass, heroLevel);
        }

        hirePriceText.text = GameContants.NumberToString(hirePrice);
    }

    public void HireAll() {
        NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();
        newSavedGame.AssignHeroesToParty(randomHeroes);
        // Deducts the total computed at the last reroll, which is the amount shown in
        // hirePriceText.
        newSavedGame.ModifyGold(-hirePrice);

        PartyScreen partyScreen = GameManager.Instance.GetCurrentScreen<PartyScreen>();
        partyScreen.RefreshNumber();
        partyScreen.SetEnableMainControlButton(true);
        partyScreen.HideBlackBackground();
        partyScreen.CloseHireAllPanel();

        // Removes the heroes from the castle only after they have been assigned to the party and
        // paid for.
        GameManager.Instance.GetCastle().RemoveHeroesFromCastle(randomHeroes);
        GameManager.Instance.GetCastle().RefreshWarpGate();
    }

    public void SeeNewHeroes() {
        panel.DOAnchorPosY(-1900f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => {
            RandomHeroes();
            panel.DOAnchorPosY(-80f, GameContants.Values.PANEL_MOVE_UP_TIME);
        });
    }

    public void Show() {
        RandomHeroes();
        GameManager.Instance.GetCastle().SetEnableTouchHero(false);
        gameObject.SetActive(true);
        panel.DOAnchorPosY(-80f, GameContants.Values.PANEL_MOVE_UP_TIME);
    }

    public void Hide() {
        panel.DOAnchorPosY(-1900f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => {

            GameManager.Instance.GetCastle().SetEnableTouchHero(true);
            gameObject.SetActive(false);
        });
    }
}
