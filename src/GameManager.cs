/*
 * Starts the game's data and switches its screens. Each screen field holds a template; switching destroys the
 * screen on show and puts a fresh copy of the next one in its place, so every screen runs its Start anew. The
 * castle stays in the scene and is shown only with the party screen.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	[HideInInspector]
	public static GameManager Instance;

	public LoadingScreen loadingScreenPrefab;
	public MainMenuScreen mainMenuScreenPrefab;
	public HeroSelectionScreen heroSelectionScreenPrefab;
	public PartyScreen partyScreenPrefab;
	public TutorialLoadingScreen tutorialLoadingScreenPrefab;
	public GameplayScreen gameplayScreenPrefab;
	public CastleBuilder castle;

	private GameScreen currentScreen;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The data must be ready before the first screen starts: Init loads or creates the saves,
	/// InitVersion migrates them and GameContants.Init fills the price and time tables.
	/// </summary>
	void Start()
	{
		GameDataManager.Instance.Init();
		GameDataManager.Instance.InitVersion();
		GameContants.Init();
		ShowScreen(loadingScreenPrefab);
	}

	private T ShowScreen<T>(T screenPrefab) where T : GameScreen
	{
		if (currentScreen != null)
		{
			Destroy(currentScreen.gameObject);
		}
		if (currentScreen is GameplayScreen)
		{
			// The run ends with its screen: the units' pending moves and turns stop with it.
			DOTween.KillAll();
		}
		castle.gameObject.SetActive(screenPrefab == partyScreenPrefab);
		T screen = Instantiate(screenPrefab);
		screen.transform.SetParent(transform);
		screen.gameObject.SetActive(true);
		currentScreen = screen;
		return screen;
	}

	public T GetCurrentScreen<T>() where T : GameScreen
	{
		return currentScreen as T;
	}

	public CastleBuilder GetCastle()
	{
		return castle;
	}

	/// <summary>
	/// A hero class's animation frames, as its prefab plays them.
	/// </summary>
	public List<Sprite> GetHeroSprite(string heroClass)
	{
		return GameDataManager.Instance.GetHeroPrefab(heroClass).GetComponent<SpriteAnimation>().sprites;
	}

	public void EndGame()
	{
		StartPartyScreen();
	}

	public void RestartGame()
	{
		StartGameplayScreen();
	}

	public void StartMainMenuScreen()
	{
		ShowScreen(mainMenuScreenPrefab);
	}

	public void StartHeroSelectionScreen()
	{
		ShowScreen(heroSelectionScreenPrefab);
	}

	public void StartPartyScreen()
	{
		ShowScreen(partyScreenPrefab).UpdateOfflineGold();
	}

	/// <summary>
	/// The castle opens anew. The store and the sign-in were set up at launch, so the loading screen's
	/// wait for them is not gone through again.
	/// </summary>
	public void StartPartyLoadingScreen()
	{
		StartPartyScreen();
	}

	public void StartPartyLoadingScreenFromNextUniverse()
	{
		GameDataManager.Instance.ProceedToTheNextUniverse();
		StartPartyLoadingScreen();
	}

	public void StartGameplayLoadingScreen()
	{
		ShowScreen(tutorialLoadingScreenPrefab);
	}

	public void StartGameplayScreen()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		// The run's figures count from here, not the castle's spending or an earlier run's bonus.
		savedGame.ResetEarnedValue();
		List<Hero> heroes = new List<Hero>();
		for (int i = 0; i < savedGame.partySlots.Count; i++)
		{
			string heroClass = savedGame.GetHeroClassFromPartyIndex(i);
			if (!heroClass.Equals(GameContants.HeroClass.None.Value))
			{
				heroes.Add(GameDataManager.Instance.GetHeroPrefab(heroClass));
			}
		}
		ShowScreen(gameplayScreenPrefab).Init(heroes);
	}
}
