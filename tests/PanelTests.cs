/*
 * Drives the castle's other panels, the main menu, hero screens and a dungeon run through named
 * taps, checking panel visibility, on-screen text and the save. Most tests start through
 * Returning.ToCastle with the save holding exactly the gold, gems, shards or levels one action
 * needs, so balances reach a known value and the next attempt is refused. Refusal is checked two
 * ways: Commands.Tap on a disabled or hidden button throws InvalidOperationException, while
 * tapping the handler by name runs but changes nothing. Reload before asserting on Saved checks
 * what reached disk.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
	static NewSavedGame Saved => Returning.Saved;
	static readonly string Knight = GameContants.HeroClass.Knight.Value;

	[Fact]
	public void ShardFactoryTurnsGoldIntoShardsAndRefusesWithoutGold()
	{
		int price = GameContants.Values.SHARD_FACTORY_GOLD_PRICE;
		// Gold for two batches plus 1: NextShard raises the amount to two, ProduceNow spends twice
		// the price and leaves 1 gold.
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGold(price * 2 + 1));
		Returning.Tap("PartyScreen.ShowShardFactoryPanel");
		Returning.Tap("ShardFactoryPanel.NextShard");
		Returning.Tap("ShardFactoryPanel.ProduceNow");

		Assert.Equal(1, Saved.GetGold());
		Assert.Equal(GameContants.Values.SHARD_FACTORY_SHARD_PER_GOLD * 2, Saved.GetShard());
		Assert.Equal(Saved.GetShard().ToString(), castle.shardText.text);
		// With 1 gold the produce button can't be tapped, and calling ProduceNow by name still
		// leaves the gold at 1.
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("ShardFactoryPanel.produceNowButton"));
		Returning.Tap("ShardFactoryPanel.ProduceNow");
		Assert.Equal(1, Saved.GetGold());

		Returning.Tap("PartyScreen.CloseShardFactoryPanel");
		Player.Run(1);
		// A second of play after closing lets the panel slide away before its active flag is
		// checked.
		Assert.False(castle.shardFactoryPanel.gameObject.activeSelf);
	}

	[Fact]
	public void ConvertGoldIntoGemsAndRefuseWithoutGold()
	{
		int price = GameContants.Values.CONVERT_GOLD_TO_GEM_GOLD_PRICE;
		// Same arithmetic as the shard factory: two conversions spend twice the price and leave 1
		// gold.
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGold(price * 2 + 1));
		Returning.Tap("PartyScreen.ShowConvertGoldToGemPanel");
		Returning.Tap("ConvertGoldToGemPanel.NextGem");
		Returning.Tap("ConvertGoldToGemPanel.ConvertNow");

		Assert.Equal(1, Saved.GetGold());
		Assert.Equal(GameContants.Values.CONVERT_GOLD_TO_GEM_GEM_PER_GOLD * 2, Saved.GetGem());
		// With 1 gold left the convert button can't be tapped.
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("ConvertGoldToGemPanel.convertNowButton"));
	}

	[Fact]
	public void OpenAndCloseTheMasteryAndPartyUpgradePanels()
	{
		PartyScreen castle = Returning.ToCastle();
		Returning.Tap("PartyScreen.OpenMasteryUpgradePanel");
		Assert.True(castle.masteryUpgradePanel.gameObject.activeSelf);
		Returning.Tap("PartyScreen.CloseMasteryUpgradePanel");
		Returning.Tap("PartyScreen.OpenPartyUpgradePanel");
		// Opening party upgrades hides the merchant menu; closing brings it back.
		Assert.True(castle._partyUpgradePanel.gameObject.activeSelf);
		Assert.False(castle.merchantMenuPanel.gameObject.activeSelf);
		Returning.Tap("PartyScreen._ClosePartyUpgradePanel");
		Player.Run(1);

		Assert.False(castle.masteryUpgradePanel.gameObject.activeSelf);
		Assert.False(castle._partyUpgradePanel.gameObject.activeSelf);
		Assert.True(castle.merchantMenuPanel.gameObject.activeSelf);
	}

	[Fact]
	public void BuyPartyUpgradesWithGoldUntilTheMaxLevel()
	{
		string reload = GameContants.PartyUpgrade.ReloadButtonUpgrade.Value;
		string heroPool = GameContants.PartyUpgrade.HeroPool.Value;
		long poolLevel = 0;
		long poolPrice = 0;
		PartyScreen castle = Returning.ToCastle(saved =>
		{
			// The hero pool's starting level is read from the prepared save so the gold covers
			// exactly one level from wherever it begins; the reload upgrade starts at level 0.
			poolLevel = saved.GetUpgradeLevel(heroPool);
			poolPrice = GameContants.GetUpgradePrice(heroPool, poolLevel);
			saved.ModifyGold(GameContants.GetUpgradePrice(reload, 0) + poolPrice);
		});
		Returning.Tap("PartyScreen.OpenPartyUpgradePanel");
		Returning.Tap("PartyUpgradeItem#" + reload + ".LevelUpGoldButton");
		Returning.Tap("PartyUpgradeItem#" + heroPool + ".LevelUpGoldButton");

		Assert.Equal(0, Saved.GetGold());
		// Buying the reload upgrade makes the castle's refresh button visible.
		Assert.True(castle.refreshButton.gameObject.activeSelf);
		Returning.Reload();
		Assert.Equal(1, Saved.GetUpgradeLevel(reload));
		Assert.Equal(poolLevel + 1, Saved.GetUpgradeLevel(heroPool));

		// At the max level the buy button is gone; without the gold it is off and buys nothing.
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("PartyUpgradeItem#" + reload + ".upgradeGoldButton"));
		// The hero pool button is still there but off at 0 gold, so this tap throws too.
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("PartyUpgradeItem#" + heroPool + ".upgradeGoldButton"));
		// Calling the handler by name at 0 gold leaves the level at poolLevel + 1.
		Returning.Tap("PartyUpgradeItem#" + heroPool + ".LevelUpGoldButton");
		Assert.Equal(poolLevel + 1, Saved.GetUpgradeLevel(heroPool));
	}

	[Fact]
	public void PartyUpgradeTutorialsWaitForTheMinimumGold()
	{
		string collect = GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value;
		string introduce = GameContants.Tutorial.IntroducePartyUpgrade.Value;
		PartyScreen castle = Returning.ToCastle(saved =>
		{
			// Setting these back to false overrides Returning's loop, since prepare runs after it.
			saved.finishedTutorials[collect] = false;
			saved.finishedTutorials[introduce] = false;
		});
		Returning.Tap("PartyScreen.OpenPartyUpgradePanel");
		// Below the minimum gold the tap shows a dialog instead of the panel, and that dialog has
		// no skip button.
		Assert.True(castle.conversationDialog.IsShowing());
		Assert.False(castle._partyUpgradePanel.gameObject.activeSelf);
		Assert.False(castle.conversationDialog.skipButton.gameObject.activeSelf);
		Returning.Tap("ConversationDialog.nextButton");
		Returning.Tap("ConversationDialog.nextButton");
		Player.Run(1);

		// With the minimum gold the panel opens together with a second dialog, this one skippable.
		Saved.ModifyGold(GameContants.GetMinGoldForUnlockPartyUpgradeTutorial());
		Returning.Tap("PartyScreen.OpenPartyUpgradePanel");
		Assert.True(castle._partyUpgradePanel.gameObject.activeSelf);
		Assert.True(castle.conversationDialog.IsShowing());
		Returning.Tap("ConversationDialog.skipButton");

		// Reload shows the skip marked both tutorials finished on disk.
		Returning.Reload();
		Assert.True(Saved.IsTutorialFinish(collect));
		Assert.True(Saved.IsTutorialFinish(introduce));
	}

	[Fact]
	public void NextUniverseResetsAllButThePermanentGains()
	{
		string hireAll = GameContants.PartyUpgrade.HireAll.Value;
		string goldBonus = GameContants.PartyUpgrade.GoldBonus.Value;
		// Permanent and temporary gains are set together so the asserts after the jump can tell
		// which survive; the launch is online.
		PartyScreen castle = Returning.ToCastle(saved =>
		{
			saved.DefeatBoss(GameContants.Boss.Level100.Value);
			saved.ModifyGold(5000);
			saved.ModifyShard(40);
			saved.GetHeroData(Knight).SetLevel(30);
			saved.partyUpgradeLevels[hireAll] = 1;
			saved.partyUpgradeLevels[goldBonus] = 3;
		}, online: true);
		SavedInventory.SavedEquipment sword = Returning.Give(GameContants.EquipmentSubType.Sword.Value, 0);
		// A legendary from the chest draw joins the normal sword; only the legendary is expected
		// to remain after the jump.
		Returning.Inventory.InsertToInventoryFromLegendaryChest(Returning.Database.GetWeaponByType(GameContants.EquipmentSubType.Sword.Value).GetAllLegendaryEquipment());
		var preset = new SavedEquipmentPreset.SavedEquipmentForHero(Knight).equipments;
		preset[GameContants.EquipmentType.Weapon.Value] = sword.id;
		// The knight's preset names the normal sword, and the hire below uses it.
		GameDataManager.Instance.GetSavedEquipmentPreset().SaveEquipmentForHero(Knight, preset);
		Returning.Hire(Knight);
		Assert.True(Saved.CanGoToNextUniverse());
		Returning.Tap("PartyScreen.ShowConfirmNextUniversePanel");
		Assert.True(castle.confirmNextUniversePanel.gameObject.activeSelf);

		Returning.Tap("PartyScreen.ProceedToTheNextUniverse");
		// Two seconds let the castle be rebuilt; the PartyScreen found after is a different
		// object.
		Player.Run(2);

		PartyScreen next = GameManager.Instance.GetCurrentScreen<PartyScreen>();
		Assert.NotSame(castle, next);
		Assert.Equal("0", next.goldText.text);
		Returning.Reload();
		// The preset's weapon entry is back to -1, the empty value.
		Assert.Equal(-1, GameDataManager.Instance.GetSavedEquipmentPreset().GetSaveEquipmentForHero(Knight).GetEquipmentID(GameContants.EquipmentType.Weapon.Value));
		Assert.Equal(2, Saved.currentUniverse);
		Assert.Equal(0, Saved.GetGold());
		Assert.Equal(0, Saved.GetShard());
		// Hero level drops to 1 and GoldBonus to 0, while HireAll keeps level 1.
		Assert.Equal(1, Saved.GetHeroLevel(Knight));
		Assert.Equal(1, Saved.GetUpgradeLevel(hireAll));
		Assert.Equal(0, Saved.GetUpgradeLevel(goldBonus));
		// The legendary is the only item left and is no longer equipped.
		SavedInventory.SavedEquipment kept = Assert.Single(Returning.Inventory.inventory);
		Assert.NotEmpty(kept.legendaryStatBonuses);
		Assert.False(kept.isEquiped);
	}

	[Fact]
	public void RuneShopOpensInARunWithAnItemPerRune()
	{
		Returning.ToCastle();
		Returning.Hire(Knight);
		Returning.Tap("PartyScreen.StartGameButton");
		Player.Run(1);
		TutorialLoadingScreen loading = GameManager.Instance.GetCurrentScreen<TutorialLoadingScreen>();
		// tutorialText is a non-public instance field read by reflection; the first tip shows its
		// key loading_tip_0 as the text.
		Text tip = (Text)typeof(TutorialLoadingScreen).GetField("tutorialText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(loading);
		Assert.Equal("loading_tip_0", tip.text);
		Returning.Tap("TutorialLoadingScreen.Next");
		Assert.Equal("Tap the portal to enter the dungeon.", tip.text);
		Returning.Tap("TutorialLoadingScreen.LoadGameplay");
		Player.Run(1);

		GameplayScreen run = GameManager.Instance.GetCurrentScreen<GameplayScreen>();
		Returning.Tap("GameplayScreen.shopButton");
		// The snapshot taken with the shop open must match one taken three seconds later, so the
		// dungeon does not advance while shopping.
		string held = DungeonTests.Snapshot();
		Player.Run(3);
		Assert.Equal(held, DungeonTests.Snapshot());
		Transform items = run.shopScreen.runeShopPanel.itemPanel;
		// The item count must equal the int value of RUNE_TYPE.NONE, and the first item is named
		// after DMG.
		Assert.Equal((int)GameContants.RUNE_TYPE.NONE, items.childCount);
		Assert.Equal(GameContants.RUNE_TYPE.DMG.ToString(), items.GetChild(0).Find("NameText").GetComponent<Text>().text);
		// The first rune's price is formatted with two decimals and a K suffix.
		Assert.Equal("1.00K", items.GetChild(0).Find("PriceText").GetComponent<Text>().text);
		Returning.Tap("ShopScreen.closeButton");
		Assert.False(run.shopScreen.gameObject.activeSelf);
	}

	[Fact]
	public void MainMenuSlotAndBackSteps()
	{
		Launch.Fresh();
		GameManager.Instance.StartMainMenuScreen();
		Player.Frame(0);
		MainMenuScreen menu = GameManager.Instance.GetCurrentScreen<MainMenuScreen>();
		// The main menu offers three save slots.
		Assert.Equal(3, menu.savedSlots.Count);

		Returning.Tap("MainMenuScreen.NewSavedSlot", "1");
		// NewSavedSlot selects slot 1 and opens hero creation; Back returns to the slot list.
		Assert.Equal(1, GameDataManager.Instance.currentSelectedSavedSlot);
		Assert.True(menu.createHeroPanel.activeSelf);
		Returning.Tap("MainMenuScreen.BackButton");
		Assert.True(menu.savedSlotPanel.activeSelf);
		Assert.False(menu.createHeroPanel.activeSelf);

		Returning.Tap("MainMenuScreen.ShowPrepareHeroPanel", "2");
		Assert.True(menu.prepareHeroPanel.activeSelf);
		Returning.Tap("MainMenuScreen.BackButton");
		Assert.False(menu.prepareHeroPanel.activeSelf);
		Assert.True(menu.savedSlotPanel.activeSelf);
		// The selected slot follows the last slot tapped, 2, even after going back.
		Assert.Equal(2, GameDataManager.Instance.currentSelectedSavedSlot);
	}

	[Fact]
	public void HeroSelectionListsAPanelPerClassAndGoesBack()
	{
		Launch.Fresh();
		Returning.Tap("LoadingScreen.LoadMainMenu");
		Returning.Tap("MainMenuScreen.ShowHeroSelectionScreen");
		HeroSelectionScreen selection = GameManager.Instance.GetCurrentScreen<HeroSelectionScreen>();
		// One panel per hero class, every one active.
		Assert.Equal(GameContants.GetAllHeroClass().Count, selection.scrollviewParent.childCount);
		Assert.All(selection.scrollviewParent.Cast<Transform>(), panel => Assert.True(panel.gameObject.activeInHierarchy));

		Returning.Tap("MainMenuTopPanel.backButton");
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<MainMenuScreen>());
	}

	[Fact]
	public void PreviewASkillOfAPartyMember()
	{
		PartyScreen castle = Returning.ToCastle();
		int slot = Returning.Hire(Knight);
		Returning.Tap("PartyScreen.OpenPromptPlayPanel");
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", slot.ToString());
		Returning.Tap("PromptHeroPanel.skillButton");
		// Button#Skill1 names a button object; once the upgrade panel opens the skill list is
		// hidden, so tapping it again throws.
		Returning.Tap("Button#Skill1.onClick");

		PromptPlayPanel prompt = castle.promptPlayPanel;
		Assert.True(prompt.heroSkillUpgradePanel.gameObject.activeSelf);
		Assert.False(prompt.heroSkillPanel.gameObject.activeSelf);
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("Button#Skill1.onClick"));
		Returning.Tap("PromptPlayPanel.CloseHeroSkillDetailPanel");
		Assert.True(prompt.heroSkillPanel.gameObject.activeSelf);
	}

	[Fact]
	public void CreditsOpenFromTheSettingsAndCloseBackToThem()
	{
		PartyScreen castle = Returning.ToCastle();
		Returning.Tap("PartyScreen.ShowSettingPanel");
		// The music label holds the key setting_menu_music_on as its text.
		Assert.Equal("setting_menu_music_on", castle.settingPanel.bgmText.text);
		Returning.Tap("PartyScreen.ShowCreditPanel");
		Assert.True(castle.creditsPanel.gameObject.activeSelf);
		// Credits replace the settings panel, and closing them brings the settings back.
		Assert.False(castle.settingPanel.gameObject.activeSelf);

		Returning.Tap("PartyScreen.CloseCreditPanel");
		Assert.False(castle.creditsPanel.gameObject.activeSelf);
		Assert.True(castle.settingPanel.gameObject.activeSelf);
	}

	[Fact]
	public void TestAndCheatHandlersChangeTheSave()
	{
		string boss = GameContants.Boss.Level100.Value;
		// Universe 3 is set so ResetUniverse can be seen returning it to 1.
		PartyScreen castle = Returning.ToCastle(saved => saved.currentUniverse = 3);
		Returning.Tap("PartyScreen.Gold");
		Returning.Tap("PartyScreen.TestArtifact");
		Returning.Tap("PartyScreen.ResetUniverse");
		Returning.Tap("PartyScreen.TestBossStats");

		// The gold label uses NumberToString's formatting of the cheat amount.
		Assert.Equal(GameContants.NumberToString(999999999), castle.goldText.text);
		Returning.Reload();
		Assert.Equal(999999999, Saved.GetGold());
		Assert.True(Saved.IsBossDefeated(boss));
		Assert.Contains(true, Saved.GetArtifactList(boss));
		Assert.Equal(1, Saved.currentUniverse);

		// Reset clears the gold and the defeated boss, as seen after Reload.
		Returning.Tap("PartyScreen.Reset");
		Returning.Reload();
		Assert.Equal(0, Saved.GetGold());
		Assert.False(Saved.IsBossDefeated(boss));
	}

	[Fact]
	public void UnlockAClassAndLevelAHeroWithGold()
	{
		string thief = GameContants.HeroClass.Thief.Value;
		int unlock = GameContants.GetHeroUnlockPriceValue(thief);
		long upgrade = GameContants.GetHeroUpgradePrice(1);
		// Gold covers the Thief unlock and one Knight level exactly, so the Priest unlock after
		// them finds 0 gold and leaves it locked.
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGold(unlock + upgrade));
		Returning.Tap("PartyScreen.ShowHeroListPanel");
		Returning.Tap("SelectHeroPanel#Thief.UnlockGoldButton");
		Returning.Tap("SelectHeroPanel#Knight.UpgradeGoldButton");
		Returning.Tap("SelectHeroPanel#Priest.UnlockGoldButton");

		Assert.Equal(0, Saved.GetGold());
		Returning.Reload();
		Assert.True(Saved.IsHeroUnlocked(thief));
		Assert.False(Saved.IsHeroUnlocked(GameContants.HeroClass.Priest.Value));
		// One level-up takes the knight from level 1 to 2, read through GetHeroLevelOld.
		Assert.Equal(2, Saved.GetHeroLevelOld(Knight));
	}

	[Fact]
	public void LearnAndLevelSkillsWithSkillPoints()
	{
		// Twenty skill points on the knight pay for the level-ups below.
		PartyScreen castle = Returning.ToCastle(saved => saved.GetHeroData(Knight).SetSkillPoint(20));
		Returning.Tap("PartyScreen.ShowHeroListPanel");
		Returning.Tap("HeroDetailPanel.OnClickSkillButton", Knight);
		Returning.Tap("HeroDetailPanel.OnClickSkill", Knight, "1");
		HeroSkillUpgradePanel detail = castle.heroDetailPanel.heroSkillUpgradePanel;
		// Skill 1's level-up starts off; once skill 0 has a level, the end of the test finds it
		// on.
		Assert.False(detail.levelUpButton.interactable);

		Returning.Tap("HeroDetailPanel.CloseSkillDetailPanel");
		Returning.Tap("HeroDetailPanel.OnClickSkill", Knight, "0");
		// Two taps on level-up, yet skill 0 reaches only level 1.
		Returning.Tap("HeroSkillUpgradePanel.levelUpButton");
		Returning.Tap("HeroSkillUpgradePanel.levelUpButton");

		HeroData knight = Saved.GetHeroData(Knight);
		Assert.Equal(1, knight.GetSkillLevel(0));
		Assert.True(knight.GetSkillPoint() < 20);
		Returning.Reload();
		// Reload shows the spent points were saved.
		Assert.Equal(knight.GetSkillPoint(), Saved.GetHeroData(Knight).GetSkillPoint());
		Returning.Tap("HeroDetailPanel.CloseSkillDetailPanel");
		Returning.Tap("HeroDetailPanel.OnClickSkill", Knight, "1");
		Assert.True(detail.levelUpButton.interactable);
	}

	[Fact]
	public void ExchangeHeroLevelsForSkillPoints()
	{
		PartyScreen castle = Returning.ToCastle(saved => saved.GetHeroData(Knight).SetLevel(35));
		Returning.Tap("PartyScreen.ShowHeroListPanel");
		Returning.Tap("HeroDetailPanel.OnClickSkillButton", Knight);
		Returning.Tap("HeroDetailPanel.OnClickExchangeSkillPoint", Knight);
		// Stepping down and back up again returns to the hero's own level, never past it.
		ExchangeSkillPointPanel exchange = castle.heroDetailPanel.exchangeSkillPanel;
		// The picker starts at the hero's level 35, so increase stays off until a decrease.
		Assert.False(exchange.increaseLevelButton.interactable);
		Returning.Tap("ExchangeSkillPointPanel.IncreaseLevelForExchangeSkillPoint");
		Returning.Tap("ExchangeSkillPointPanel.DecreaseLevelForExchangeSkillPoint");
		Assert.True(exchange.increaseLevelButton.interactable);
		Returning.Tap("ExchangeSkillPointPanel.IncreaseLevelForExchangeSkillPoint");
		Returning.Tap("ExchangeSkillPointPanel.Proceed");

		Returning.Reload();
		HeroData knight = Saved.GetHeroData(Knight);
		// Exchanging at 35 grants GetSkillPointForLevel(35) points, lowers the level by
		// SubtractHeroLevelBeforeExchangeSkillPoint and counts one rebirth.
		Assert.Equal(GameContants.GetSkillPointForLevel(35), knight.GetSkillPoint());
		Assert.Equal(GameContants.SubtractHeroLevelBeforeExchangeSkillPoint(35), knight.GetLevel());
		Assert.Equal(1, knight.GetRebirthCount());
		Assert.True(castle.heroDetailPanel.heroSkillPanel.gameObject.activeSelf);
	}

	// The hero sheet of a locked member hides every number; a skill's upgrade view leaves out a preview's gear.
	[Fact]
	public void ALockedMembersSheetShowsNoNumbers()
	{
		PartyScreen castle = Returning.ToCastle();
		int knightSlot = Returning.Hire(Knight);
		int thiefSlot = Returning.Hire(GameContants.HeroClass.Thief.Value);
		Returning.Tap("PartyScreen.OpenPromptPlayPanel");
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", knightSlot.ToString());
		// The knight's sheet is shown first, then the thief's, which must show ???? in place of
		// its numbers.
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", thiefSlot.ToString());

		PromptHeroPanel sheet = castle.promptPlayPanel.promptHeroPanel;
		Assert.Equal("????", sheet.lifeStealText.text);
		Assert.Equal("????", sheet.expMultiplierText.text);
	}

	[Fact]
	public void ASkillsUpgradeViewLeavesOutAPreviewsEquipment()
	{
		PartyScreen castle = Returning.ToCastle();
		Returning.Tap("PartyScreen.ShowHeroListPanel");
		Returning.Tap("HeroDetailPanel.OnClickSkillButton", Knight);
		Returning.Tap("HeroDetailPanel.OnClickSkill", Knight, "0");
		HeroSkillUpgradePanel detail = castle.heroDetailPanel.heroSkillUpgradePanel;
		string bare = detail.afterValueText.text;
		Returning.Tap("HeroDetailPanel.CloseSkillDetailPanel");

		Stats sword = Returning.Database.GetWeaponByType(GameContants.EquipmentSubType.Sword.Value).GetAllNormalEquipment()[9].GetAllStats();
		// Show with a stat set previews the skill with the sword's stats, changing the after-value
		// text.
		detail.Show(Knight, 0, sword);
		Assert.NotEqual(bare, detail.afterValueText.text);
		detail.Close();
		// A second of play lets the close finish before the skill is reopened from the hero list.
		Player.Run(1);
		Returning.Tap("HeroDetailPanel.OnClickSkill", Knight, "0");

		// Reopened from the list, the skill drops the previewed sword's stats and shows the bare
		// value again.
		Assert.Equal(bare, detail.afterValueText.text);
	}

	[Fact]
	public void BackFromHeroCreationThenBackAgainLeavesTheSlotList()
	{
		Launch.Fresh();
		GameManager.Instance.StartMainMenuScreen();
		Player.Frame(0);
		MainMenuScreen menu = GameManager.Instance.GetCurrentScreen<MainMenuScreen>();
		Returning.Tap("MainMenuScreen.NewSavedSlot", "1");
		Returning.Tap("MainMenuScreen.BackButton");
		// A second Back leaves the slot list for the main menu panel.
		Returning.Tap("MainMenuScreen.BackButton");
		Assert.False(menu.savedSlotPanel.activeSelf);
		Assert.True(menu.mainMenuPanel.activeSelf);
	}

	[Fact]
	public void ChestShopReopenedWhileSlidingAwayStaysOpen()
	{
		string sword = GameContants.EquipmentSubType.Sword.Value;
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGold(GameContants.GetMysteriousChestGoldPrice(0, false)));
		ChestPanel chest = castle.equipmentShopPanel.chestPanel;
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowShopPanel", sword);
		// Plain Commands.Tap without running frames: the hide slide is still running when
		// ShowShopPanel is tapped, and the panel must still be open once the frames run.
		Commands.Tap("EquipmentShopPanel.HideShopPanel");
		Commands.Tap("EquipmentShopPanel.ShowShopPanel", sword);
		Player.Run(1);
		Assert.True(chest.gameObject.activeSelf);

		// Opening a chest and OpenChestAgain back to back, with no frames between, must also leave
		// the chest panel open.
		Commands.Tap("EquipmentShopPanel.OpenMysteriousChest", "true");
		Commands.Tap("EquipmentShopPanel.OpenChestAgain");
		Player.Run(1);
		Assert.True(chest.gameObject.activeSelf);
	}
}
