/*
 * Fills one party slot card for a hero class. It loads the hero's saved level and initializes the
 * hero prefab with that level and an empty Stats, so no equipment bonus is counted. It then writes
 * the class, level, max health and min ~ max damage to the texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartySlot : MonoBehaviour {
    public GameObject emptyPanel;
    public GameObject heroPanel;
    public ImageAnimation heroSprite;
    public Text heroClassText;
    public Text healthText;
    public Text damageText;

    public void UpdateSlot(string heroClass) {
        NewSavedGame newSav = GameDataManager.Instance.GetNewSavedGame();

        heroSprite.sprites = GameManager.Instance.GetHeroSprite(heroClass);
        heroSprite.Reset();

        int heroLevel = newSav.GetHeroLevel(heroClass);
        Hero hero = GameDataManager.Instance.GetHeroPrefab(heroClass);
        hero.Init(heroLevel, new Stats());

        Stats stats = hero.currentStats;


        heroClassText.text = heroClass.ToString() + "\nLv. " + heroLevel;
        healthText.text = "Health\n" + stats.health.Max.ToString();
        damageText.text = "Damage\n" + stats.minAttack.Max + " ~ " + stats.maxAttack.Max;
    }
}
