/*
 * Shows one hero's portrait, class name, level, experience, health and damage from the saved game,
 * and offers unlocking with gold or an in-app purchase and upgrading with gold. A caller picks the
 * hero with one of the two Show overloads, which store the class and then call UpdateData. Each
 * successful gold action changes the saved game, saves it and calls UpdateData again, so the panel
 * redraws with the new state. Skill and exchange button clicks go to a SelectHeroPanelListener
 * along with the hero class.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class SelectHeroPanel : MonoBehaviour {

    /// <summary>
    /// Receives the skill-tree and exchange-skill-point clicks, each with the class of the hero on
    /// show, so the owner decides what opens.
    /// </summary>
    public interface SelectHeroPanelListener {
        void OnClickSkillButton (string heroClass);
        void OnClickExchangeSkillButton(string heroClass);
    }
	public ImageAnimation heroSprite;
	public Text heroClassText;
	public Text levelText;
    public Text damageValueText;
    public Text expValueText;
    public Text healthValueText;
    public Text expMultiplierText;
    public Button skillButton;
    public Button unlockIAPButton;
	public Text unlockIAPPriceText;
	public Button unlockGoldButton;
	public Text unlockGoldPriceText;
    public Button exchangeSkillPointButton;
    public Text upgradeGoldPriceText;
    public Button firstSkillButton;
    public Image firstSkillIcon;
    public Button masteryButton;
    public MasterListPanel masteryPanel;

    private HeroSkillUpgradePanel heroSkillUpgradePanel;
	private Hero hero;
	private string heroClass;
    private UnityAction levelUpTutorialCallback;
    private SelectHeroPanelListener selectHeroPanelListener;

    /// <summary>
    /// These expose the buttons' RectTransforms so callers can find where the buttons sit on
    /// screen.
    /// </summary>
    public RectTransform GetExchangeSkillButtonTransform()
    {
        return exchangeSkillPointButton.GetComponent<RectTransform>();
    }

    public RectTransform GetSkillButtonTransform()
    {
        return skillButton.GetComponent<RectTransform>();
    }

	public string GetHeroClass() {
		return heroClass;
	}

    public void SetEnabledSkillButtons(bool enable) {        
        firstSkillButton.interactable = enable;
    }

    public void SetLevelUpTutorialCallback(UnityAction callback) {        
    }

    /// <summary>
    /// The callback is added on top of existing listeners, but the listener overload of Show clears
    /// all skill button listeners, so this must be called after that Show or the callback is lost.
    /// </summary>
    public void SetSkillTreeTutorialCallback (UnityAction callback) {
        skillButton.onClick.AddListener (callback);
    }

	/// <summary>
	/// This overload leaves the skill button's current listeners as they are; only the listener
	/// overload rebinds them.
	/// </summary>
	public void Show(string heroClass, HeroSkillUpgradePanel heroSkillUpgradePanel) {        
        
		this.heroClass = heroClass;
		this.heroSkillUpgradePanel = heroSkillUpgradePanel;
		UpdateData ();
	}

    /// <summary>
    /// Rebinds the skill button before drawing, so clicks go to the listener passed here.
    /// </summary>
    public void Show(string heroClass, SelectHeroPanelListener selectHeroPanelListener)
    {        

        this.heroClass = heroClass;
        this.selectHeroPanelListener = selectHeroPanelListener;
        UpdateSkillButton();
        UpdateData();
    }

	/// <summary>
	/// Redraws every field from the saved game and is meant to be called again after each change,
	/// as the gold actions do once they have saved.
	/// </summary>
	public void UpdateData () {
		var savedGame = GameDataManager.Instance.GetNewSavedGame ();

        heroSprite.sprites = GameManager.Instance.GetHeroSprite (heroClass);
        // Resetting after the sprites are swapped restarts the animation on the new hero's frames.
        heroSprite.Reset();
		var hasHero = savedGame.IsHeroUnlocked (heroClass);
		var level = savedGame.GetHeroLevel (heroClass);

		var heroPrefab = GameDataManager.Instance.GetHeroPrefab (heroClass);
		// Stats come from initialising the hero prefab at the saved level on fresh base stats, so
		// health and attack show that level's values.
		heroPrefab.Init (level, Stats.CreateBasedStats ());

		// A locked hero shows both unlock buttons and hides the skill button, and an unlocked hero
		// shows the reverse.
		unlockIAPButton.gameObject.SetActive (!hasHero);
        skillButton.gameObject.SetActive(hasHero);
        if (!hasHero) {
			// The store price is only looked up while the hero is locked.
			unlockIAPPriceText.text = PurchaseManager.Instance.GetProductPrice (PurchaseManager.ProductId.GetProductID (heroClass));
		}

        var unlockPrice = GameContants.GetHeroUnlockPriceValue(heroClass);
		// The gold price text is filled even when its button is hidden.
		unlockGoldPriceText.text = GameContants.NumberToString (unlockPrice);
        unlockGoldButton.gameObject.SetActive(!hasHero);

		heroClassText.text = GameDataManager.Instance.GetHeroLocalizedClass (heroClass);

        var baseStats = heroPrefab.currentStats;
        var heroData = savedGame.GetHeroData(heroClass);

        if (hasHero) {
			levelText.text = level.ToString ();
            // Experience is shown with one decimal, e.g. 42.34 becomes "42.3%".
            expValueText.text = heroData.GetExpPercentage().ToString("0.0") + "%";
            expMultiplierText.text = heroData.GetExpMultiplierBonus().ToString() + "%";
            healthValueText.text = string.Format("<color=#C03300>{0}</color>", ConvertStaValueToString(baseStats.health.Max));

            // The damage range is coloured by damage type; if the type matches neither physical
            // nor magical, the text keeps what it showed before.
            if (GameContants.GetDamageTypeOfThisHero(heroClass).Equals(GameContants.DamageType.Physical.Value))  {
                damageValueText.text = string.Format("<color=#F88905>{0} ~ {1}</color>", ConvertStaValueToString(baseStats.minAttack.Max), ConvertStaValueToString(baseStats.maxAttack.Max));
            }         
            else if (GameContants.GetDamageTypeOfThisHero(heroClass).Equals(GameContants.DamageType.Magical.Value))  {
                damageValueText.text = string.Format("<color=#3398ed>{0} ~ {1}</color>", ConvertStaValueToString(baseStats.minAttack.Max), ConvertStaValueToString(baseStats.maxAttack.Max));
            }          
		} else {
			// A locked hero's stats are all replaced by placeholders.
			levelText.text = "????";
            expValueText.text = "????";
            healthValueText.text = "????";
            expMultiplierText.text = "????";
            damageValueText.text = "???? ~ ????";
		}
        UpdateSkillButtons(hasHero);

        // Clearing first keeps a single listener however often UpdateData runs.
        firstSkillButton.onClick.RemoveAllListeners();
        firstSkillButton.onClick.AddListener(() => {
        });
	}

    private string ConvertStaValueToString(float value)
    {

        return GameContants.NumberToString(value);
    }

	/// <summary>
	/// Writes to the first Text component found on the button or its children.
	/// </summary>
	private void SetTextInButton(Button button, string text) {
		button.transform.GetComponentInChildren<Text> ().text = text;
	}

    /// <summary>
    /// Only the first skill upgrade entry (index 0) is drawn; the _2dxFX_Color component on its
    /// icon is on while the hero is locked and off once it is unlocked.
    /// </summary>
    private void UpdateSkillButtons(bool unlock) {
        var skillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(heroClass);
        var firstSkill = skillUpgradeList.GetSkillUpgrade(0);        
        firstSkillIcon.sprite = firstSkill.skillIcons;
        firstSkillIcon.GetComponent<_2dxFX_Color>().enabled = !unlock;
    }

	/// <summary>
	/// Nothing happens when gold is short. The gold is deducted and the hero unlocked before a
	/// single Save, so both are stored together, and then the party screen's gold and this panel
	/// are redrawn; GetCurrentScreen&lt;PartyScreen&gt; expects the current screen to be a
	/// PartyScreen.
	/// </summary>
	public void UnlockGoldButton() {
		var savedGame = GameDataManager.Instance.GetNewSavedGame ();
        var unlockPrice = GameContants.GetHeroUnlockPriceValue(heroClass);
        if (savedGame.GetGold() >= unlockPrice) {
			savedGame.ModifyGold (-unlockPrice);
			savedGame.UnlockHero (heroClass);
			GameDataManager.Instance.Save ();

			GameManager.Instance.GetCurrentScreen<PartyScreen> ().RefreshGold ();
			UpdateData ();
            SoundManager.Instance.Play("Fantasy_Epic_Power_Up_2");
            AnalyticHelper.TrackUnlockHero(heroClass, false);
        }
	}

	public void UnlockIAPButton() {
		// Only starts the purchase for the product id mapped from the hero class; the panel is not
		// redrawn here.
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(heroClass));
	}

	public void UpgradeGoldButton() {
		var savedGame = GameDataManager.Instance.GetNewSavedGame ();
		var heroLevel = savedGame.GetHeroLevel (heroClass);
        // The price is based on the level before the upgrade, while the analytics call reads the
        // level again after UpgradeHero, so it records the new level.
        var upgradePrice = GameContants.GetHeroUpgradePrice(heroLevel);
        if (savedGame.GetGold() >= upgradePrice) {
			savedGame.ModifyGold(-upgradePrice);
			savedGame.UpgradeHero(heroClass, 1);
			GameDataManager.Instance.Save ();

			GameManager.Instance.GetCurrentScreen<PartyScreen> ().RefreshGold ();
			UpdateData ();
            SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
            AnalyticHelper.TrackUpgradeHero(heroClass, savedGame.GetHeroLevel(heroClass));
        }
	}

	public void UpgradeIAPButton() {

	}

    /// <summary>
    /// Clearing before adding stops listeners from piling up across Show calls; the lambda reads
    /// the fields on click, so it uses the listener and class from the latest Show.
    /// </summary>
    private void UpdateSkillButton()
    {
        skillButton.onClick.RemoveAllListeners();
        skillButton.onClick.AddListener(() => {
            selectHeroPanelListener.OnClickSkillButton(heroClass);
        });
    }

    /// <summary>
    /// The exchange button appears only for unlocked heroes and is always made interactable; its
    /// clicks go to selectHeroPanelListener, so a listener must already have been set through Show.
    /// </summary>
    private void UpdateExchangeSkillButton()
    {
        var savedGame = GameDataManager.Instance.GetNewSavedGame();
        var hasHero = savedGame.IsHeroUnlocked(heroClass);

        exchangeSkillPointButton.gameObject.SetActive(hasHero);
        exchangeSkillPointButton.interactable = true;

        exchangeSkillPointButton.onClick.RemoveAllListeners();
        exchangeSkillPointButton.onClick.AddListener(() => {
            selectHeroPanelListener.OnClickExchangeSkillButton( heroClass);
        });
    }

    public void ShowMasteryListPanel()
    {
        masteryPanel.Show();
    }
}
