using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu that moves between its sub-panels and tracks which one is showing so Back can undo the
/// last step.
/// </summary>
public class MainMenuScreen : GameScreen
{
	private enum MainMenuScreenState
	{
		FirstScreen, SavedGameScreen, CreateHeroScreen, PrepareHeroScreen, HeroSelectionScreen
	}

	MainMenuScreenState mainMenuScreenState;

	/// <summary>
	/// Static reference, hidden in the inspector.
	/// </summary>
	[HideInInspector]
	public static MainMenuScreen Instance;

	public GameObject mainMenuPanel;
	public GameObject savedSlotPanel;
	public GameObject createHeroPanel;
	public List<HeroCreationPanel> heroPanels;
	public List<SavedSlotPanel> savedSlots;
	public GameObject prepareHeroPanel;
	public HeroStatPanel heroStatPanel;

	public List<Sprite> knightSprites;
	public List<Sprite> thiefSprites;
	public List<Sprite> wizardSprites;
	public List<Sprite> archerSprites;
	public List<Sprite> barbarianSprites;
	public List<Sprite> druidSprites;
	public List<Sprite> templarSprites;
	public List<Sprite> necromancerSprites;

	void Start()
	{
		base.Start();
		mainMenuTopPanel.Disable();
	}

	public void ShowSavedSlotPanel()
	{
	}

	public void RefreshSavedHeroSlots()
	{
	}

	public void BackButton()
	{
		// First and hero-selection states have no back step, so Back does nothing there.
		switch (mainMenuScreenState)
		{
			case MainMenuScreenState.FirstScreen:
				break;
			case MainMenuScreenState.SavedGameScreen:
				BackFromSavedGameScreen();
				break;
			case MainMenuScreenState.CreateHeroScreen:
				BackFromCreateHeroScreen();
				break;
			case MainMenuScreenState.PrepareHeroScreen:
				BackFromPrepareHeroScreen();
				break;
		}
	}

	public void BackFromSavedGameScreen()
	{
		// The state is not changed here, so it stays SavedGameScreen after going back.
		mainMenuPanel.SetActive(true);
		savedSlotPanel.SetActive(false);
	}

	public void BackFromCreteHeroScreen()
	{
		Debug.Log("back from create hero panel");
		createHeroPanel.SetActive(true);
		mainMenuScreenState = MainMenuScreenState.SavedGameScreen;
	}

	public void BackFromCreateHeroScreen()
	{
		Debug.Log("back from hero list panel");
		savedSlotPanel.SetActive(true);
		createHeroPanel.SetActive(false);
		mainMenuScreenState = MainMenuScreenState.FirstScreen; 
	}

	public void BackFromPrepareHeroScreen()
	{
		mainMenuScreenState = MainMenuScreenState.SavedGameScreen;
		prepareHeroPanel.SetActive(false);
		savedSlotPanel.SetActive(true);
	}

	public void NewSavedSlot(int slot) {
		mainMenuScreenState = MainMenuScreenState.CreateHeroScreen;
		// The chosen slot is stored on GameDataManager so later screens know which save to use.
		GameDataManager.Instance.currentSelectedSavedSlot = slot;
		savedSlotPanel.SetActive(false);
		createHeroPanel.SetActive(true);
		foreach (HeroCreationPanel panel in heroPanels) {
			panel.UpdateUnlock();
		}
	}

	public void SelectHero(string heroClass)
	{
		createHeroPanel.SetActive(false);
	}

	public void CreateHeroButton()
	{
	}

	public void DeleteSavedHero(SavedSlotPanel savedHeroSlot)
	{
	}

	public void ShowPrepareHeroPanel(int savedIndex)
	{
		mainMenuScreenState = MainMenuScreenState.PrepareHeroScreen;
		GameDataManager.Instance.currentSelectedSavedSlot = savedIndex;
		savedSlotPanel.SetActive(false);
		prepareHeroPanel.SetActive(true);
	}

	public void ShowHeroSelectionScreen()
	{
		mainMenuScreenState = MainMenuScreenState.HeroSelectionScreen;
		GameManager.Instance.StartHeroSelectionScreen();
	}

	public void StartGame() {
		// The loading scene reads this type to decide to continue on to gameplay.
		GameDataManager.Instance.loadingScreenType = GameContants.LOADING_SCREEN_TYPE.TO_GAMEPLAY;
		SceneManager.LoadSceneAsync(GameContants.LOADING_SCENE_NAME);
	}
}
