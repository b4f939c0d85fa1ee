/*
 * Tests that drive the castle screen the way a player would and then check the save data and the
 * castle scene. Each test starts from Launch.ToCastle, sometimes with a prepare callback that
 * edits the new save first. It then taps named targets through Commands.Tap and advances game time
 * with Player.Run. The Save and Castle properties are read again on every use, so they follow the
 * current instances even after Launch.Fresh. Several tests skip the opening tutorial with
 * NoTutorial, and the tutorial tests count the Next taps between the steps they check.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CastleTests
{
	/// <summary>
	/// Written as properties rather than cached fields, so each read fetches the save
	/// GameDataManager holds at that moment.
	/// </summary>
	static NewSavedGame Save => GameDataManager.Instance.GetNewSavedGame();
	static CastleBuilder Castle => GameManager.Instance.GetCastle();

	/// <summary>
	/// Marks the merchant-meets-knight tutorial as finished, so the castle opens without that
	/// conversation; it is also passed directly as a prepare callback.
	/// </summary>
	static void NoTutorial(NewSavedGame save)
	{
		save.FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
	}

	/// <summary>
	/// Each step taps the conversation's Next button and then runs half a second, so the dialog can
	/// show its next line before the following tap.
	/// </summary>
	static void Next(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Commands.Tap("ConversationDialog.nextButton");
			Player.Run(0.5f);
		}
	}

	/// <summary>
	/// Reads the tag of the step the dialog is on, which the tutorial tests compare with strings
	/// such as "TAP_KNIGHT".
	/// </summary>
	static string Tag(PartyScreen screen) => screen.conversationDialog.GetCurrentConversationTag();

	/// <summary>
	/// Counts the occupied party slots among indexes 0 to 3, treating a slot as empty when its
	/// class reads HeroClass.None.
	/// </summary>
	static int PartyCount() => Enumerable.Range(0, 4).Count(i => Save.GetHeroClassFromPartyIndex(i) != GameContants.HeroClass.None.Value);

	[Fact]
	public void MerchantMeetsKnightTutorialHiresTheKnightAndLeadsToThePortal()
	{
		PartyScreen screen = Launch.ToCastle();
		Assert.True(screen.conversationDialog.IsShowing());

		// Four Next taps reach the step where the knight is already active in the castle; sixteen
		// more reach the step that asks for a tap on it.
		Next(4);
		Hero knight = Castle.GetKnight();
		Assert.True(knight.gameObject.activeSelf);
		Next(16);
		Assert.Equal("TAP_KNIGHT", Tag(screen));
		// The target names the hero's GameObject, so the tap lands on this knight's OnMouseOver.
		Commands.Tap("Hero#" + knight.gameObject.name + ".OnMouseOver");
		Assert.True(screen.hirePanel.gameObject.activeSelf);

		Next(3);
		Assert.Equal("TAP_HIRE", Tag(screen));
		Assert.True(screen.hirePanel.hireButton.interactable);
		Commands.Tap("HirePanel.Hire");
		// Hiring puts the knight in party slot 0 and removes it from the castle's hero list.
		Assert.Equal(GameContants.HeroClass.Knight.Value, Save.GetHeroClassFromPartyIndex(0));
		Assert.DoesNotContain(knight, Castle.GetAllHeroes());

		Next(1);
		Assert.Equal("TAP_PORTAL", Tag(screen));
		// Runs a second before tapping the gate, and the tutorial counts as finished only after
		// the play prompt is showing and one more Next tap.
		Player.Run(1);
		Commands.Tap("WarpGate.OnMouseOver");
		Assert.True(screen.promptPlayPanel.gameObject.activeSelf);
		Next(1);
		Assert.True(Save.IsTutorialFinish(GameContants.Tutorial.MerchantMeetsKnight.Value));
	}

	[Fact]
	public void UpgradeHeroTutorialRunsThroughMerchantHeroListAndSkillTree()
	{
		// The first-fight tutorial is marked finished, which this test's assertions tie to the
		// upgrade-hero conversation showing on arrival.
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.FinishTutorial(GameContants.Tutorial.FirstFight.Value);
		});
		Assert.True(screen.conversationDialog.IsShowing());
		// With no gold added in prepare, the save is expected to hold 20 here.
		Assert.Equal(20, Save.GetGold());
		Assert.DoesNotContain(Castle.GetAllHeroes(), hero => hero.gameObject.activeSelf);

		// Before these seven steps no castle hero is active; after them at least one is.
		Next(7);
		Assert.Contains(Castle.GetAllHeroes(), hero => hero.gameObject.activeSelf);
		Assert.Equal("TAP_MERCHANT", Tag(screen));
		Commands.Tap("Merchant.OnMouseOver");
		Player.Run(1);
		Assert.True(screen.merchantMenuPanel.gameObject.activeSelf);
		Assert.Equal("TAP_UPGRADE_HERO", Tag(screen));
		Commands.Tap("PartyScreen.ShowHeroListPanel");
		Next(3);
		Assert.Equal("TAP_LEVEL_UP", Tag(screen));
		// While the step waits for the skill button, the dialog is hidden; the tap on the knight's
		// skill button brings it back.
		Assert.False(screen.conversationDialog.gameObject.activeSelf);
		Commands.Tap("SelectHeroPanel#Knight.skillButton");
		Assert.True(screen.conversationDialog.gameObject.activeSelf);
		Next(2);
		Assert.True(Save.IsTutorialFinish(GameContants.Tutorial.UpgradeHero.Value));
	}

	[Fact]
	public void TutorialGateHoldsTheStepsUntilThePlayerActs()
	{
		PartyScreen screen = Launch.ToCastle();
		Hero knight = Castle.GetKnight();
		// The knight is expected at castle index 0 and inactive before the tutorial shows it.
		Assert.Equal(0, knight.castleIndex);
		Assert.False(knight.gameObject.activeSelf);

		// A hero tapped at a talking step opens no hire panel.
		Next(5);
		Commands.Tap("Hero#" + knight.gameObject.name + ".OnMouseOver");
		Assert.False(screen.hirePanel.gameObject.activeSelf);
		// The black background is hidden by hand and a second is run, so the following Next taps
		// reach the dialog.
		screen.HideBlackBackground();
		Player.Run(1);

		// The tap steps keep Next and the hire button locked.
		Next(15);
		Assert.False(screen.conversationDialog.nextButton.interactable);
		// The test expects Commands.Tap to throw InvalidOperationException when its button is not
		// interactable.
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("ConversationDialog.nextButton"));
		Commands.Tap("Hero#" + knight.gameObject.name + ".OnMouseOver");
		Assert.False(screen.hirePanel.hireButton.interactable);
		Assert.Equal(GameContants.HeroClass.None.Value, Save.GetHeroClassFromPartyIndex(0));

		// Upgrade-Hero waits for the first fight.
		Launch.Fresh();
		NoTutorial(Save);
		// Starts over from a fresh launch with only the first tutorial finished. Without a
		// finished first fight, the upgrade-hero conversation does not show, yet every castle hero
		// is active.
		Commands.Tap("LoadingScreen.LoadPartyScren");
		Player.Run(2);
		Assert.False(GameManager.Instance.GetCurrentScreen<PartyScreen>().conversationDialog.IsShowing());
		Assert.All(Castle.GetAllHeroes(), hero => Assert.True(hero.gameObject.activeSelf));
	}

	[Fact]
	public void TapACastleHeroAndHireIt()
	{
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.UnlockAllHero();
			save.ModifyGold(1000);
		});
		// Any castle hero that is not the knight, so the hire goes through the normal price rather
		// than the tutorial.
		Hero hero = Castle.GetAllHeroes().First(h => h.heroClass != GameContants.HeroClass.Knight.Value);
		SavedInventory inventory = GameDataManager.Instance.GetSavedInventory();
		// A weapon suited to the hero's class is put in the inventory first. The checks below
		// expect the hire to equip the newest inventory item, the one currentId names, in slot 0's
		// weapon entry.
		inventory.InsertToInventory("w", 3, GameContants.EquipmentType.Weapon.Value, GameContants.GetEquipmentTypeForHero(hero.heroClass));
		// The price is computed from the class and the saved level before the hire, and the gold
		// check below subtracts it from the 1000 added in prepare.
		long price = GameContants.GetHirePrice(hero.heroClass, Save.GetHeroLevel(hero.heroClass));
		Assert.True(price > 0);

		Commands.Tap("Hero#" + hero.gameObject.name + ".OnMouseOver");
		Assert.True(screen.hirePanel.hireButton.interactable);
		Commands.Tap("HirePanel.Hire");
		Player.Run(1);

		Assert.Equal(1000 - price, Save.GetGold());
		Assert.Equal(hero.heroClass, Save.GetHeroClassFromPartyIndex(0));
		Assert.Equal(hero.GetHeroName(), Save.GetHeroNameFromPartyIndex(0));
		Assert.Equal(inventory.currentId, inventory.partyMemberEquipments[0].equipments[GameContants.EquipmentType.Weapon.Value]);
		Assert.DoesNotContain(hero, Castle.GetAllHeroes());
		// Unity's Object-to-bool conversion is false once an object is destroyed, so this checks
		// that the hired castle hero was destroyed.
		Assert.False(hero);
		// With a hero in the party, the warp gate's portal effect is shown.
		Assert.True(Castle.GetWarpGate().portalEffect.activeSelf);
		Assert.False(screen.hirePanel.gameObject.activeSelf);
	}

	[Fact]
	public void HireAWholePartyAtOnce()
	{
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.UnlockAllHero();
			save.LevelUpUpgrade(GameContants.PartyUpgrade.HireAll.Value);
			save.LevelUpUpgrade(GameContants.PartyUpgrade.HeroPool.Value);
			save.ModifyGold(100000);
		});
		Assert.True(screen.hireAllButton.activeSelf);
		// One HeroPool level was bought in prepare, and the expected castle count is three plus
		// the pool value looked up at 2.
		Assert.Equal(3 + GameContants.GetHeroPoolValue(2), Castle.GetAllHeroes().Count);
		long gold = Save.GetGold();

		Commands.Tap("PartyScreen.ShowHireAllPanel");
		Commands.Tap("HireAllPanel.HireAll");
		Player.Run(1);

		Assert.Equal(4, PartyCount());
		Assert.Single(Castle.GetAllHeroes());
		// The expected cost is the sum of each hired class's hire price at its saved level, over
		// all four party slots.
		long price = Enumerable.Range(0, 4).Select(Save.GetHeroClassFromPartyIndex).Sum(c => GameContants.GetHirePrice(c, Save.GetHeroLevel(c)));
		Assert.Equal(gold - price, Save.GetGold());
	}

	[Fact]
	public void RerollTheCastleHeroesWithTheCallOutUpgrade()
	{
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.UnlockHero(GameContants.HeroClass.Thief.Value);
			save.LevelUpUpgrade(GameContants.PartyUpgrade.HeroPool.Value);
			save.LevelUpUpgrade(GameContants.PartyUpgrade.HeroPool.Value);
			save.ModifyGold(100000);
		});
		Assert.False(screen.refreshButton.gameObject.activeSelf);
		// The reload upgrade is bought after the screen is built, so RefreshNumber is called for
		// the refresh button to show.
		Save.LevelUpUpgrade(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value);
		screen.RefreshNumber();
		Assert.True(screen.refreshButton.gameObject.activeSelf);
		var before = Castle.GetAllHeroes().ToList();
		long gold = Save.GetGold();
		// The first argument is 0 for this first reroll, and the save's reload count reads 1
		// afterwards.
		int price = GameContants.GetReloadPrice(0, Save.GetCurrentFloor());

		Commands.Tap("PartyScreen.ShowReloadPanel");
		Assert.True(screen.reloadDialog.yesButton.interactable);
		Commands.Tap("ReloadDialog.ReloadHeroes");
		Player.Run(1);

		Assert.Equal(gold - price, Save.GetGold());
		Assert.Equal(1, Save.GetReloadCount());
		var after = Castle.GetAllHeroes();
		// Two HeroPool levels go with the lookup at 3, as one goes with 2 in
		// HireAWholePartyAtOnce. After the reroll no old hero object is left, every new hero is
		// active and of an unlocked class, and no two share a cell.
		Assert.Equal(3 + GameContants.GetHeroPoolValue(3), after.Count);
		Assert.Empty(after.Intersect(before));
		Assert.All(after, h => Assert.True(h.gameObject.activeSelf && Save.IsHeroUnlocked(h.heroClass)));
		Assert.Equal(after.Count, after.Select(h => h.cellPosition).Distinct().Count());
	}

	[Fact]
	public void ShowAPartyMemberAndFireOne()
	{
		PartyScreen screen = Launch.ToCastle(prepare: NoTutorial);
		// Two knights named A and B fill slots 0 and 1 directly, without a hire.
		Save.AssignHeroToPartySlot(GameContants.HeroClass.Knight.Value, "A");
		Save.AssignHeroToPartySlot(GameContants.HeroClass.Knight.Value, "B");
		Commands.Tap("PartyScreen.OpenPromptPlayPanel");
		// The extra argument "0" selects party slot 0, whose hero panel shows the name A.
		Commands.Tap("PartyScreen.ShowPromptHeroPanel", "0");
		Player.Run(1);
		Assert.True(screen.promptPlayPanel.promptHeroPanel.gameObject.activeSelf);
		Assert.Equal("A", screen.promptPlayPanel.promptHeroPanel.heroClassText.text);
		Assert.True(screen.promptPlayPanel.promptHeroPanel.fireButton.interactable);

		Commands.Tap("PromptPlayPanel.RemoveHero");
		Player.Run(1);

		// Firing slot 0 moves B down into it, so one hero remains. Only slot 0's button stays
		// interactable.
		Assert.Equal("B", Save.GetHeroNameFromPartyIndex(0));
		Assert.Equal(1, PartyCount());
		Assert.True(screen.promptPlayPanel.partySlotButtons[0].interactable);
		Assert.False(screen.promptPlayPanel.partySlotButtons[1].interactable);
		Assert.True(Castle.GetWarpGate().portalEffect.activeSelf);
	}

	[Fact]
	public void ChooseAFloorAndGo()
	{
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.ModifyGold(500);
		});
		Save.AssignHeroToPartySlot(GameContants.HeroClass.Knight.Value, "A");
		Save.SetCurrentFloor(25);
		Commands.Tap("PartyScreen.OpenPromptPlayPanel");
		Player.Run(1);
		// One Previous tap from floor 25 leads to floor 11, the floor the gold and current-floor
		// checks below expect.
		Commands.Tap("DungeonFloorPanel.Previous");
		Assert.True(screen.promptPlayPanel.dungeonFloorPanel.goButton.interactable);
		// A castle hero's position is recorded before going, to check that leaving the castle does
		// not move the heroes.
		Vector3 position = Castle.GetAllHeroes()[0].transform.position;

		Commands.Tap("DungeonFloorPanel.Go");
		Player.Run(1);

		Assert.Equal(500 - GameContants.GetWarpPrice(11), Save.GetGold());
		Assert.Equal(11, Save.GetCurrentFloor());
		Assert.False(Castle.gameObject.activeSelf);
		Assert.Equal(position, Castle.GetAllHeroes()[0].transform.position);
		// After Go, the castle object is inactive and the tutorial loading screen is the current
		// screen.
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<TutorialLoadingScreen>());
	}

	[Fact]
	public void CastleHeroesWanderOneFreeFloorCellAtATime()
	{
		Launch.ToCastle(prepare: NoTutorial);
		var heroes = Castle.GetAllHeroes();
		var start = heroes.Select(h => h.cellPosition).ToList();

		// Nine seconds give the wanderers time to move at least one hero off its starting cell.
		Player.Run(9);

		Assert.Contains(heroes, h => !start.Contains(h.cellPosition));
		Gamelogic.Grids.RectPoint merchant = Castle.map[Castle.GetMerchant().transform.position];
		Gamelogic.Grids.RectPoint gate = Castle.map[Castle.GetWarpGate().transform.position];
		foreach (Hero hero in heroes)
		{
			var p = hero.cellPosition;
			// Each hero must be the unit of its grid cell, that cell must be marked not walkable,
			// and the map lookup of its world position must give the same cell.
			Assert.Same(hero, Castle.grid[p].unit);
			Assert.False(Castle.grid[p].walkable);
			Assert.Equal(p, Castle.map[hero.transform.position]);
			// Cells on the outer ring (X or Y equal to 0 or to the size minus 1) are never
			// allowed, nor the merchant's or the gate's cell.
			Assert.True(p.X > 0 && p.Y > 0 && p.X < Castle.width - 1 && p.Y < Castle.height - 1);
			Assert.True(p != merchant && p != gate);
		}
		Assert.Equal(heroes.Count, heroes.Select(h => h.cellPosition).Distinct().Count());
	}

	[Fact]
	public void HireRerollAndGoAreRefusedWithoutTheirMeans()
	{
		PartyScreen screen = Launch.ToCastle(prepare: save =>
		{
			NoTutorial(save);
			save.UnlockAllHero();
		});
		// Not the knight, so each refusal below concerns a normal hire.
		Hero hero = Castle.GetAllHeroes().First(h => h.heroClass != GameContants.HeroClass.Knight.Value);

		// Touches off: a tap does nothing.
		Castle.SetEnableTouchHero(false);
		Commands.Tap("Hero#" + hero.gameObject.name + ".OnMouseOver");
		Assert.False(screen.hirePanel.gameObject.activeSelf);
		Castle.SetEnableTouchHero(true);

		// No gold: the hire button stays off.
		Commands.Tap("Hero#" + hero.gameObject.name + ".OnMouseOver");
		Assert.False(screen.hirePanel.hireButton.interactable);
		// Each panel is closed and a second is run before the next case, so the following tap
		// starts from the bare castle.
		Commands.Tap("PartyScreen.CloseHirePanel");
		Player.Run(1);

		// A reroll needs more gold than its price.
		Save.ModifyGold(GameContants.GetReloadPrice(0, Save.GetCurrentFloor()));
		Commands.Tap("PartyScreen.ShowReloadPanel");
		Assert.False(screen.reloadDialog.yesButton.interactable);
		Commands.Tap("PartyScreen.CloseReloadPanel");
		Player.Run(1);

		// A full party: no hire even with gold.
		Save.ModifyGold(1000);
		// Four knights fill every slot directly, so the party is full while 1000 gold is
		// available.
		for (int i = 0; i < 4; i++)
		{
			Save.AssignHeroToPartySlot(GameContants.HeroClass.Knight.Value, "K" + i);
		}
		Commands.Tap("Hero#" + hero.gameObject.name + ".OnMouseOver");
		Assert.False(screen.hirePanel.hireButton.interactable);
		Commands.Tap("PartyScreen.CloseHirePanel");
		Player.Run(1);

		// Going needs a hero in the party.
		for (int i = 0; i < 4; i++)
		{
			// Always removes slot 0, four times over, which the later check expects to leave no
			// hero in the party.
			Save.RemoveHeroFromPartySlot(0);
		}
		Commands.Tap("PartyScreen.OpenPromptPlayPanel");
		Assert.False(screen.promptPlayPanel.dungeonFloorPanel.goButton.interactable);
	}
}
