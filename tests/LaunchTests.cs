/*
 * Checks launching: the loading screen leads to the castle, a save written by one launch is read
 * by the next launch on the same folder, and the screen manager switches between castle, tutorial
 * loading and gameplay with one screen active at a time. An offline launch leaves the purchase
 * store uninitialised and an online one sets it up.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchOpensTheCastleWithTheSavedGoldAndASecondRunShowsTheSameSave()
	{
		PartyScreen castle = Launch.ToCastle();
		Assert.NotNull(castle);
		Assert.Equal("0", castle.goldText.text);
		// Launch.ToCastle defaults to offline, setting GAME_NETWORK to off, so the store stays
		// uninitialised.
		Assert.False(PurchaseManager.Instance.IsInitialized());

		GameDataManager.Instance.GetNewSavedGame().ModifyGold(2500);
		GameDataManager.Instance.Save();
		// Passing the first run's persistentDataPath makes Fresh reuse that folder instead of a
		// new temp one, so this launch reads the 2500 gold just saved.
		Launch.Fresh(dataPath: Application.persistentDataPath);
		Commands.Tap("LoadingScreen.LoadPartyScren");
		Player.Run(1);

		Assert.Equal(GameContants.NumberToString(2500), GameManager.Instance.GetCurrentScreen<PartyScreen>().goldText.text);
	}

	[Fact]
	public void ScreensSwitchToTheDungeonAndBackToTheCastle()
	{
		Launch.ToCastle();
		GameManager.Instance.StartGameplayLoadingScreen();
		Player.Run(0.5f);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<TutorialLoadingScreen>());
		Assert.False(GameManager.Instance.GetCastle().gameObject.activeSelf);

		Commands.Tap("TutorialLoadingScreen.LoadGameplay");
		Player.Run(0.5f);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<GameplayScreen>());

		GameManager.Instance.EndGame();
		Player.Run(0.5f);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
		Assert.True(GameManager.Instance.GetCastle().gameObject.activeSelf);
		// Exactly one active object carries a GameScreen, so the dungeon screens were turned off
		// on the way back.
		Assert.Single(Player.AllObjects(), o => o.GetComponent<GameScreen>() != null && o.activeInHierarchy);
	}

	[Fact]
	public void TheLoadingSceneOpensTheCastleOnlineWhenTheStoreIsAlreadySetUp()
	{
		Launch.ToCastle(online: true);
		GameManager.Instance.StartMainMenuScreen();
		Commands.Tap("MainMenuScreen.StartGame");
		Player.Run(1);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<LoadingScreen>());
		Assert.True(PurchaseManager.Instance.IsInitialized());

		Commands.Tap("LoadingScreen.LoadPartyScren");
		Player.Run(2);

		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
	}
}
