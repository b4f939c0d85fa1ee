/*
 * Switches between the main menu's panels by toggling their GameObjects, and records the visible
 * step in mainMenuScreenState. BackButton reads that state to decide which panel to return to.
 * Choosing a slot stores it in GameDataManager.currentSelectedSavedSlot before the creation or
 * preparation panel opens. StartGame leaves for the loading scene, with its destination set to
 * gameplay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainMenuScreen : GameScreen {
	private enum MainMenuScreenState {
		FirstScreen,
		SavedGameScreen,
		CreateHeroScreen,
		PrepareHeroScreen,
		HeroSelectionScreen
	}

	private MainMenuScreenState mainMenuScreenState;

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

	void Start () {
		base.Start ();
		mainMenuTopPanel.Disable ();
	}
	
	public void ShowSavedSlotPanel() {
	}
		
	public void RefreshSavedHeroSlots() {
	}

	/// <summary>
	/// FirstScreen and HeroSelectionScreen have no back step, so the button does nothing in those
	/// states.
	/// </summary>
	public void BackButton() {
		switch (mainMenuScreenState) {
		case MainMenuScreenState.FirstScreen:
			break;
		case MainMenuScreenState.SavedGameScreen:
			BackFromSavedGameScreen();
			break;
		case MainMenuScreenState.CreateHeroScreen:
			BackFromCreateHeroScreen ();
			break;
		case MainMenuScreenState.PrepareHeroScreen:
			BackFromPrepareHeroScreen ();
			break;
		}
	}

	public void BackFromSavedGameScreen() {
		mainMenuPanel.SetActive (true);
		savedSlotPanel.SetActive (false);
	}

	public void BackFromCreteHeroScreen() {
		Debug.Log ("back from create hero panel");
		createHeroPanel.SetActive (true);
		mainMenuScreenState = MainMenuScreenState.SavedGameScreen;
	}

	/// <summary>
	/// Returns from hero creation to the saved-slot list and sets the state to SavedGameScreen, so
	/// pressing back again returns to the main menu.
	/// </summary>
	public void BackFromCreateHeroScreen() {
		Debug.Log ("back from hero list panel");
		savedSlotPanel.SetActive (true);
		createHeroPanel.SetActive (false);
		mainMenuScreenState = MainMenuScreenState.SavedGameScreen;
	}

	public void BackFromPrepareHeroScreen() {
		mainMenuScreenState = MainMenuScreenState.SavedGameScreen;
		prepareHeroPanel.SetActive (false);
		savedSlotPanel.SetActive (true);
	}

	/// <summary>
	/// Each hero creation panel re-checks its unlock state on every visit, so the list reflects the
	/// current saved game.
	/// </summary>
	public void NewSavedSlot(int slot) {
		mainMenuScreenState = MainMenuScreenState.CreateHeroScreen;

		GameDataManager.Instance.currentSelectedSavedSlot = slot;
		savedSlotPanel.SetActive (false);
		createHeroPanel.SetActive (true);

		foreach (HeroCreationPanel heroPanel in heroPanels) {
			heroPanel.UpdateUnlock ();
		}
	}

	public void SelectHero(string heroClass) {
		createHeroPanel.SetActive (false);
	}

	public void CreateHeroButton() {
	}

	public void DeleteSavedHero(SavedSlotPanel savedHeroSlot) {
	}

	/// <summary>
	/// Stores the chosen slot index before switching panels, and sets the state so that back
	/// returns to the saved-slot list.
	/// </summary>
	public void ShowPrepareHeroPanel(int savedIndex) {
		mainMenuScreenState = MainMenuScreenState.PrepareHeroScreen;

		GameDataManager.Instance.currentSelectedSavedSlot = savedIndex;

		savedSlotPanel.SetActive (false);
		prepareHeroPanel.SetActive (true);
	}

	public void ShowHeroSelectionScreen() {
		mainMenuScreenState = MainMenuScreenState.HeroSelectionScreen;
		GameManager.Instance.StartHeroSelectionScreen ();
	}

	/// <summary>
	/// Sets the loading destination to gameplay first, then loads the loading scene asynchronously.
	/// </summary>
	public void StartGame() {
		GameDataManager.Instance.loadingScreenType = GameContants.LOADING_SCREEN_TYPE.TO_GAMEPLAY;
		SceneManager.LoadSceneAsync (GameContants.LOADING_SCENE_NAME);
	}
}
