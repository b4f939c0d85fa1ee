// Test helper: a fresh world on its own data folder, built as the start builds it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Launch
{
	/// <summary>Builds the first scene on a new, empty data folder (or the one given) and runs its first frame.</summary>
	public static string Fresh(bool online = false, string dataPath = null)
	{
		dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "idle-rpg-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("GAME_NETWORK", online ? null : "off");
		Player.Reset();
		Scenes.BuildFirstScene();
		Player.Frame(0);
		return dataPath;
	}

	/// <summary>A launch that goes on to the castle, as a tap on the loading screen does; prepare changes the save first.</summary>
	public static PartyScreen ToCastle(bool online = false, Action<NewSavedGame> prepare = null)
	{
		Fresh(online);
		prepare?.Invoke(GameDataManager.Instance.GetNewSavedGame());
		Commands.Tap("LoadingScreen.LoadPartyScren");
		Player.Run(2);
		return GameManager.Instance.GetCurrentScreen<PartyScreen>();
	}
}
