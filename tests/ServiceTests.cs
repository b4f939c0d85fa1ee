// Store, ads, cloud save, settings and sharing, from the castle as the start joins them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// An expression-bodied property, so each use calls GetNewSavedGame again: after Init or a
	/// cloud load, the asserts read whatever saved game the manager holds at that moment, not one
	/// captured earlier.
	/// </summary>
	static NewSavedGame Save => GameDataManager.Instance.GetNewSavedGame();

	/// <summary>Taps and returns what the game logged meanwhile.</summary>
	static string TapLogged(string target, params string[] args)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		// Swapping a StringWriter into Console.Out catches what the tap and the single Player.Run
		// step after it write.
		Console.SetOut(log);
		try
		{
			Commands.Tap(target, args);
			Player.Run(1);
		}
		finally
		{
			// Restored in finally, so a tap that throws does not leave later output going into
			// this buffer.
			Console.SetOut(console);
		}
		return log.ToString();
	}

	static void AssertNothingBought()
	{
		Assert.True(PurchaseManager.Instance.GetAllProduct().All(p => !p.hasReceipt));
		// Knight is skipped because a fresh save already has it unlocked; every other hero must
		// still be locked.
		Assert.All(Save.heroUnlocks.Where(h => h.Key != GameContants.HeroClass.Knight.Value), h => Assert.False(h.Value, h.Key));
		Assert.Equal(0, Save.GetGold());
		Assert.Equal(0, Save.GetGem());
		Assert.Equal(0, Save.GetShard());
	}

	[Fact]
	public void OnlineLaunchInitializesTheStoreSignsInAndOpensTheCastle()
	{
		PartyScreen castle = Launch.ToCastle(online: true);

		Assert.NotNull(castle);
		Assert.True(PurchaseManager.Instance.IsInitialized());
		Assert.True(GooglePlayGameManager.Instance.HasSignedIn());
		AssertNothingBought();
	}

	[Fact]
	public void UnlockAndMaxLevelPurchasesAreRefusedUnpaid()
	{
		Launch.ToCastle(online: true);
		Commands.Tap("PartyScreen.ShowHeroListPanel");
		Player.Run(1);

		// The unlock button on hero panel #1 must log PaymentDeclined, and the direct BuyProductID
		// for the OfflineGoldBonus upgrade must leave that upgrade at level 0.
		Assert.Contains("PaymentDeclined", TapLogged("SelectHeroPanel#1.UnlockIAPButton"));
		PurchaseManager.Instance.BuyProductID(PurchaseManager.ProductId.GetProductID(GameContants.PartyUpgrade.OfflineGoldBonus.Value));

		AssertNothingBought();
		Assert.Equal(0, Save.GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value));
	}

	[Fact]
	public void GemPacksAndTheSpecialShopAreRefusedUnpaid()
	{
		Launch.ToCastle(online: true);
		Commands.Tap("PartyScreen.ShowGemShopPanle");
		Player.Run(1);
		foreach (string pack in new[] { "Large", "Medium", "Small", "Tiny" })
		{
			Assert.Contains("PaymentDeclined", TapLogged("GemShopPanel.Purchase" + pack + "Gem"));
		}
		Commands.Tap("PartyScreen.CloseGemShopPanel");
		Commands.Tap("PartyScreen.ShowSpecialShopPanel");
		Player.Run(1);
		foreach (string item in new[] { "RemoveAd", "UnlockAllHeroes", "UnlockAllPartyUpgrades", "SuperLargeGem" })
		{
			Assert.Contains("PaymentDeclined", TapLogged("SpecialShopPanel.Purchase" + item));
		}

		AssertNothingBought();
		Assert.True(Save.partyUpgradeLevels.All(u => u.Value <= 1));
	}

	[Fact]
	public void GoldFactoryPaysSingleAndDoubledByVideo()
	{
		Launch.ToCastle(online: true);
		Save.partyUpgradeLevels[GameContants.PartyUpgrade.OfflineGoldBonus.Value] = 1;
		// Gold that a level-1 OfflineGoldBonus pays over one minute; the expected totals below are
		// built from this unit.
		long perMinute = GameContants.GetTotalGoldFromOfflineBonus(1, 1);

		// Only whole minutes count: 10.5 minutes taken with the argument false pays 10 *
		// perMinute, and the half minute is dropped.
		Save.goldFactoryTime = DateTime.Now.AddMinutes(-10.5);
		Commands.Tap("PartyScreen.ShowGoldFactoryPanel");
		Commands.Tap("PartyScreen.TakeGoldFromFactory", "false");
		Assert.Equal(10 * perMinute, Save.GetGold());

		// 4.5 minutes with the video adds 2 * 4 * perMinute, for 18 * perMinute in all, and the
		// factory clock is reset to within a minute of now.
		Save.goldFactoryTime = DateTime.Now.AddMinutes(-4.5);
		Commands.Tap("PartyScreen.ShowGoldFactoryPanel");
		Commands.Tap("PartyScreen.WatchVideoForGoldFactory");
		Assert.Equal(10 * perMinute + 2 * 4 * perMinute, Save.GetGold());
		Assert.True((DateTime.Now - Save.GetGoldFactoryTime()).TotalMinutes < 1);
	}

	[Fact]
	public void OfflineGoldPaysSingleAndDoubledByVideo()
	{
		PartyScreen castle = Launch.ToCastle(online: true);
		Save.partyUpgradeLevels[GameContants.PartyUpgrade.OfflineGoldBonus.Value] = 2;
		long perMinute = GameContants.GetTotalGoldFromOfflineBonus(2, 1);

		// At level 2, being away 30.5 minutes pays 30 * perMinute once the panel is closed without
		// the video, and the pending offline gold returns to 0.
		Save.lastPauseTime = DateTime.Now.AddMinutes(-30.5);
		Assert.True(castle.UpdateOfflineGold());
		Player.Run(1);
		Commands.Tap("PartyScreen.CloseOfflineGoldPanel", "false");
		Assert.Equal(30 * perMinute, Save.GetGold());
		Assert.Equal(0, Save.GetOfflineGold());

		// After 5.5 minutes the video adds 2 * 5 * perMinute to the first 30, for 40 * perMinute
		// in all.
		Save.lastPauseTime = DateTime.Now.AddMinutes(-5.5);
		Assert.True(castle.UpdateOfflineGold());
		Player.Run(1);
		Commands.Tap("PartyScreen.WatchVideoForOfflineGold");
		Assert.Equal(30 * perMinute + 2 * 5 * perMinute, Save.GetGold());
		Assert.Equal(0, Save.GetOfflineGold());
	}

	[Fact]
	public void ThePhoneLeavingAndReturningOffersTheOfflineGold()
	{
		// The callback sets OfflineGoldBonus to level 1 on the saved game that Returning hands
		// over.
		PartyScreen castle = Returning.ToCastle(saved => saved.partyUpgradeLevels[GameContants.PartyUpgrade.OfflineGoldBonus.Value] = 1);
		// The pause time is backdated between pause and resume, so resuming sees 10.5 minutes away
		// and opens the offline gold panel, which pays the ten whole minutes.
		Commands.Execute("pause true", Console.Out);
		// ten minutes away
		Save.lastPauseTime = DateTime.Now.AddMinutes(-10.5);
		Commands.Execute("pause false", Console.Out);
		Player.Run(1);

		Assert.True(castle.offlineGoldPanel.gameObject.activeSelf);
		Commands.Tap("PartyScreen.CloseOfflineGoldPanel", "false");
		Assert.Equal(GameContants.GetTotalGoldFromOfflineBonus(1, 10), Save.GetGold());
	}

	[Fact]
	public void EachFreeBuffVideoGivesItsRuns()
	{
		Launch.ToCastle(online: true);
		Save.maxReachedFloor = GameContants.Values.FREE_BUFF_FLOOR;
		Commands.Tap("PartyScreen.ShowMerchantPanel");
		Commands.Tap("PartyScreen.ShowFreeBuffPanel");
		Player.Run(1);

		Commands.Tap("PartyScreen.WatchVideoForFreeAutoRestartBuff");
		Commands.Tap("PartyScreen.WatchVideoForFreeExpBuff");
		Commands.Tap("PartyScreen.WatchVideoForFreeGoldBuff");
		Commands.Tap("PartyScreen.WatchVideoForFreeGameSpeedBuff");

		// Each of the four videos must set its count to MAX_FREE_BUFF, and the exp count must
		// already be in the saved game file on disk, not only in memory.
		int runs = GameContants.Values.MAX_FREE_BUFF;
		Assert.Equal(runs, Save.GetFreeAutoRestartBuffCount());
		Assert.Equal(runs, Save.GetFreeExpBuffCount());
		Assert.Equal(runs, Save.GetFreeGoldBuffCount());
		Assert.Equal(runs, Save.GetFreeGameSpeedBuffCount());
		Assert.Contains("\"freeExpBuffCount\": " + runs, File.ReadAllText(Application.persistentDataPath + GameDataManager.SAVED_GAME_PATH));
	}

	[Fact]
	public void FreeGemVideoPaysOnceAndThenWaits()
	{
		Launch.ToCastle(online: true);
		Commands.Tap("PartyScreen.ShowGemShopPanle");
		Player.Run(1);

		GemShopPanel shop = (GemShopPanel)Commands.Find("GemShopPanel");
		// The button starts interactable. One video pays FREE_GEM and turns it off, and a tap on
		// the disabled button throws InvalidOperationException instead of paying again.
		Assert.True(shop.freeGemButton.interactable);

		Commands.Tap("GemShopPanel.FreeGem");
		Assert.Equal(GameContants.Values.FREE_GEM, Save.GetGem());
		Assert.False(shop.freeGemButton.interactable);
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("GemShopPanel.freeGemButton"));
	}

	[Fact]
	public void CloudSaveThenLoadRestoresTheSavedState()
	{
		Launch.ToCastle(online: true);
		Save.ModifyGold(1234);
		Commands.Tap("PartyScreen.ShowSettingPanel");
		Player.Run(1);
		SettingPanel settings = (SettingPanel)Commands.Find("SettingPanel");

		Commands.Tap("SettingPanel.CloudSave");
		Assert.True(settings.finishSavePanel.activeSelf);
		// After the cloud save, local gold is raised by 5000 to 6234 and saved, so the load that
		// follows must bring it back to 1234.
		Save.ModifyGold(5000);
		GameDataManager.Instance.Save();

		Commands.Tap("SettingPanel.ShowCloudSave");
		Assert.True(settings.finishLoadPanel.activeSelf);
		Assert.False(settings.errorPanel.activeSelf);
		Assert.Equal(1234, Save.GetGold());
		// Init rereads the local files, so 1234 here shows that the cloud load was also written to
		// disk.
		GameDataManager.Instance.Init();
		Assert.Equal(1234, Save.GetGold());
	}

	[Fact]
	public void MissingOrBrokenCloudSaveIsRefused()
	{
		Launch.ToCastle(online: true);
		Save.ModifyGold(300);
		Commands.Tap("PartyScreen.ShowSettingPanel");
		Player.Run(1);
		SettingPanel settings = (SettingPanel)Commands.Find("SettingPanel");

		// With no cloud save yet, the load shows the error panel, which hides itself within two
		// steps.
		Commands.Tap("SettingPanel.ShowCloudSave");
		Assert.True(settings.errorPanel.activeSelf);
		Player.Run(2);
		Assert.False(settings.errorPanel.activeSelf);

		// A cloud file that is not valid JSON must also end on the error panel, with neither the
		// wait panel nor the finish panel open and the gold still at 300.
		File.WriteAllText(Application.persistentDataPath + GooglePlayGameManager.CLOUD_SAVE_PATH, "{\"gold\": (SPLIT)not json(SPLIT)");
		Commands.Tap("SettingPanel.ShowCloudSave");
		Assert.True(settings.errorPanel.activeSelf);
		Assert.False(settings.waitLoadPanel.activeSelf);
		Assert.False(settings.finishLoadPanel.activeSelf);
		Assert.Equal(300, Save.GetGold());
	}

	[Fact]
	public void MusicAndSoundSwitchesAreKeptAcrossRuns()
	{
		Launch.ToCastle();
		string data = Application.persistentDataPath;
		Commands.Tap("PartyScreen.ShowSettingPanel");
		Player.Run(1);
		// One click on each switch, then a fresh launch on the same data folder, must find both
		// music and sound off, so the switch states are kept in saved data.
		Commands.Tap("SettingPanel.ClickBgm");
		Commands.Tap("SettingPanel.ClickSound");

		Launch.Fresh(dataPath: data);
		Assert.False(MusicManager.Instance.IsVolumeOn());
		Assert.False(SoundManager.Instance.IsVolumeOn());
	}

	[Fact]
	public void RestartFromTheSettingsOpensTheCastleAnewOnline()
	{
		PartyScreen castle = Launch.ToCastle(online: true);
		Commands.Tap("PartyScreen.ShowSettingPanel");
		Player.Run(1);
		Commands.Tap("SettingPanel.RestartGame");
		Player.Run(2);

		PartyScreen restarted = GameManager.Instance.GetCurrentScreen<PartyScreen>();
		Assert.NotNull(restarted);
		Assert.NotSame(castle, restarted);
	}

	[Fact]
	public void RateShareAndFanPageOpenTheirPagesAndSharePaysGoldOnce()
	{
		Launch.ToCastle();
		Commands.Tap("PartyScreen.ShowFanpagePanel");
		Player.Run(1);

		// TapLogged catches the OpenURL line each button logs. Sharing pays FREE_SHARE_GOLD once,
		// and a second share leaves the gold unchanged.
		Assert.Contains("OpenURL " + MobileHelper.FanpageUrl, TapLogged("FanpagePanel.GoToFanpage"));
		Assert.Contains("OpenURL " + MobileHelper.ShareUrl, TapLogged("FanpagePanel.Share"));
		Assert.Equal(GameContants.Values.FREE_SHARE_GOLD, Save.GetGold());
		Commands.Tap("FanpagePanel.Share");
		Assert.Equal(GameContants.Values.FREE_SHARE_GOLD, Save.GetGold());
		Commands.Tap("PartyScreen.CloseFanpagePanel");

		Commands.Tap("PartyScreen.ShowSettingPanel");
		Commands.Tap("PartyScreen.ShowRatePanel");
		Player.Run(1);
		// Rating must open the store page and make IsRateEnable false in the saved game.
		Assert.Contains("OpenURL " + MobileHelper.StoreUrl, TapLogged("RatePanel.RateNow"));
		Assert.False(Save.IsRateEnable());
	}

	[Fact]
	public void CloudLoadKeepsTheRestoredItemsForTheNextRun()
	{
		Launch.ToCastle(online: true);
		SavedInventory.SavedEquipment sword = Returning.Give(GameContants.EquipmentSubType.Sword.Value, 0);
		Commands.Tap("PartyScreen.ShowSettingPanel");
		Player.Run(1);
		Commands.Tap("SettingPanel.CloudSave");
		// The sword is removed only after the cloud save, so the cloud copy holds it and the local
		// inventory does not.
		Returning.Inventory.RemoveEquipment(sword);

		Commands.Tap("SettingPanel.ShowCloudSave");
		// A fresh launch on the same folder reads the local files, so finding exactly the sword
		// there shows that the cloud load wrote the restored inventory back to disk.
		Launch.Fresh(online: true, dataPath: Application.persistentDataPath);

		Assert.Equal(sword.id, Assert.Single(Returning.Inventory.inventory).id);
	}
}
