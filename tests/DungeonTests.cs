/*
 * Tests of the dungeon run: entering with a chosen party, floor and level, fighting, drops,
 * pauses, boss floors, game over, and the return to the castle. EnterFromCastle builds the party
 * in the save, sets the floor, and goes through the gameplay loading screen to the GameplayScreen.
 * RunUntil advances time in half-second steps until a condition holds or the time is up. Snapshot
 * turns every unit's cell and current health into a string, so two equal snapshots taken apart
 * show that nothing moved or took damage. The later tests pause the battle first and then call the
 * units and stats directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	static NewSavedGame Save => GameDataManager.Instance.GetNewSavedGame();
	static GameplayManager Gameplay => GameplayManager.Instance;

	/// <summary>From a new game's castle into the dungeon with the given party, as DungeonFloorPanel.Go and the loading tap lead in.</summary>
	static GameplayScreen EnterDungeon(int floor, int level, params string[] classes)
	{
		Launch.ToCastle();
		return EnterFromCastle(floor, level, classes);
	}

	/// <summary>The same, with the first-fight conversation already seen.</summary>
	internal static GameplayScreen EnterPastTutorial(int floor, int level, params string[] classes)
	{
		Launch.ToCastle();
		Save.FinishTutorial(GameContants.Tutorial.FirstFight.Value);
		return EnterFromCastle(floor, level, classes);
	}

	/// <summary>
	/// Assigns each class to a party slot, named after its class in lower case, and sets its saved
	/// level. Selected and current floor are both set to the requested floor before the loading
	/// screen starts. The half second before the tap lets the loading screen appear. The current
	/// GameplayScreen is returned, which may be null if none has opened.
	/// </summary>
	static GameplayScreen EnterFromCastle(int floor, int level, string[] classes)
	{
		foreach (string heroClass in classes)
		{
			Save.AssignHeroToPartySlot(heroClass, heroClass.ToLowerInvariant());
			Save.GetHeroData(heroClass).SetLevel(level);
		}
		Save.SetSelectedFloor(floor);
		Save.SetCurrentFloor(floor);
		GameManager.Instance.StartGameplayLoadingScreen();
		Player.Run(0.5f);
		Commands.Tap("TutorialLoadingScreen.LoadGameplay");
		Player.Run(0.1f);
		return GameManager.Instance.GetCurrentScreen<GameplayScreen>();
	}

	/// <summary>Runs the clock until the condition holds or the time is up.</summary>
	static bool RunUntil(Func<bool> condition, float seconds)
	{
		// The condition is checked before each half-second step and once more at the end. For 5
		// seconds that is ten steps and eleven checks; if it never holds, false is returned.
		for (float t = 0; t < seconds; t += 0.5f)
		{
			if (condition())
			{
				return true;
			}
			Player.Run(0.5f);
		}
		return condition();
	}

	[Fact]
	public void PartyFightsFloorOneEarnsRewardsAndReachesTheNextFloor()
	{
		string[] party = { "KNIGHT", "BARBARIAN", "ARCHER", "THIEF" };
		GameplayScreen screen = EnterDungeon(1, 1, party);
		Assert.NotNull(screen);
		Assert.Equal(4, Gameplay.heroes.Count);
		int monsters = Gameplay.monsters.Count;
		// The monster count on entry must match GameplayManager's count for floor 1.
		Assert.Equal(GameplayManager.GetMonsterCount(1), monsters);
		Assert.Equal("Floor 1", screen.floorText.text);

		// The first-fight conversation holds the battle until it is closed.
		Player.Run(3);
		Assert.All(Gameplay.monsters, monster => Assert.False(monster.IsDead()));
		Commands.Tap("ConversationDialog.skipButton");
		Assert.True(Save.IsTutorialFinish(GameContants.Tutorial.FirstFight.Value));

		// The current floor reaching 2 shows the party cleared floor 1. The checks after it expect
		// the save's gold to equal what the run earned, and every party class to be above level 1.
		Assert.True(RunUntil(() => Save.GetCurrentFloor() == 2, 120), "the party should clear floor 1");
		Assert.True(Save.GetGold() > 0);
		Assert.Equal(Save.GetGold(), Save.GetEarnedGold());
		Assert.All(party, heroClass => Assert.True(Save.GetHeroLevel(heroClass) > 1, heroClass + " levels up"));
		Assert.Equal(2, Save.GetMaxReachFloor());
		Assert.Equal("Floor 2", screen.floorText.text);
		Assert.Equal(GameplayManager.GetMonsterCount(2), Gameplay.monsters.Count);
		Assert.All(Gameplay.monsters, monster => Assert.False(monster.IsDead()));

		// The floor and the rewards are in the save file.
		long gold = Save.GetGold();
		// GameDataManager is initialised again and Save reads through it afresh, so the floor and
		// gold checked next are the values read back from storage.
		GameDataManager.Instance.Init();
		Assert.Equal(2, Save.GetMaxReachFloor());
		Assert.Equal(gold, Save.GetGold());
	}

	[Fact]
	public void BossFloorIsFoughtUnlocksAnArtifactAndEndsWithTheSummary()
	{
		GameplayScreen screen = EnterPastTutorial(100, 100, "KNIGHT", "BARBARIAN", "PALADIN", "TEMPLAR");
		string key = GameContants.Boss.Level100.Value;
		// A boss floor holds exactly one monster, and it must be the Boss whose key is the one for
		// floor 100.
		Boss boss = Assert.IsType<Boss>(Assert.Single(Gameplay.monsters));
		Assert.Equal(key, boss.bossKey);
		Assert.True(screen.bossHpPanel.activeSelf);

		Assert.True(RunUntil(() => boss.IsDead(), 240), "the party should defeat the boss");
		Assert.True(Save.IsBossDefeated(key));
		// The first kill always drops an artifact and shows it.
		Assert.Single(Save.GetArtifactList(key), unlocked => unlocked);
		Assert.True(screen.unlockArtifactPanel.gameObject.activeSelf);
		Player.Run(2);
		// After two more seconds the current floor is still 100, so clearing the boss does not
		// advance the run.
		Assert.Equal(100, Save.GetCurrentFloor());

		screen.ShowBossPanel();
		Player.Run(0.5f);
		Assert.True(screen.bossPanel.gameObject.activeSelf);
		Assert.Equal(boss.unitName, screen.bossPanel.bossNameText.text);
		// In the first universe floor 100 is the last one: no continuing, the main menu goes by the run's summary.
		Assert.False(screen.bossPanel.continueButton.gameObject.activeSelf);
		Commands.Tap("GameplayScreen.ShowSummaryPanel");
		Player.Run(0.5f);
		Assert.True(screen.summaryPanel.gameObject.activeSelf);
		long earned = Save.GetEarnedGold();
		Assert.StartsWith(GameContants.NumberToString(earned), screen.summaryPanel.earnedGoldText.text);
		// Bonus gold is added just before leaving, and returning to the main menu must credit
		// exactly that 30 on top of the current gold.
		Save.ModifyBonusGold(30);
		long gold = Save.GetGold();
		Commands.Tap("SummaryPanel.ClickMainMenu");
		Player.Run(1);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
		Assert.Equal(gold + 30, Save.GetGold());
	}

	[Fact]
	public void DefeatedPartySeesGameOverThenRestartsOrQuitsWithTheGold()
	{
		// A single level-1 priest on floor 95 is expected to fall, bringing up the game-over
		// panel.
		GameplayScreen screen = EnterPastTutorial(95, 1, "PRIEST");
		Assert.True(RunUntil(() => Gameplay.heroes.All(hero => hero.IsDead()), 120), "a lone level-1 priest falls on floor 95");
		Player.Run(1);
		Assert.True(screen.gameOverPanel.gameObject.activeSelf);
		Assert.False(screen.pauseButton.gameObject.activeSelf);

		// Restarting keeps floor 95, brings the lone hero back alive and shows the pause button
		// again.
		Commands.Tap("GameplayScreen.RestartAtNormalLevel");
		Player.Run(1);
		Assert.Equal(95, Save.GetCurrentFloor());
		Assert.False(Gameplay.heroes.Single().IsDead());
		Assert.True(screen.pauseButton.gameObject.activeSelf);

		// The wait covers a second defeat, so quitting is tested from the game-over panel.
		Assert.True(RunUntil(() => screen.gameOverPanel.gameObject.activeSelf && Gameplay.heroes.All(hero => hero.IsDead()), 120));
		Save.ModifyBonusGold(40);
		long gold = Save.GetGold();
		Commands.Tap("GameOverPanel.QuitGameplay");
		Player.Run(1);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
		Assert.Equal(gold + 40, Save.GetGold());
		Assert.Null(Gameplay.dungeon);
		Assert.Empty(Gameplay.heroes);
	}

	[Fact]
	public void PauseHoldsTheBattleResumeGoesOnAndMainMenuCreditsTheGold()
	{
		GameplayScreen screen = EnterPastTutorial(1, 1, "KNIGHT", "ARCHER");
		Player.Run(1);
		Commands.Tap("GameplayScreen.ShowPausePanel");
		Player.Run(0.5f);
		Assert.True(screen.pausePanel.gameObject.activeSelf);
		// Two snapshots five seconds apart must be equal while paused; after resume the snapshot
		// must change within five seconds.
		string before = Snapshot();
		Player.Run(5);
		Assert.Equal(before, Snapshot());

		Commands.Tap("PausePanel.ClickResume");
		Assert.True(RunUntil(() => Snapshot() != before, 5), "the battle goes on after resume");

		// Waits for some earned gold, so the pause panel's earned-gold text has a non-zero number
		// to show.
		Assert.True(RunUntil(() => Save.GetEarnedGold() > 0, 60));
		Commands.Tap("GameplayScreen.ShowPausePanel");
		Player.Run(0.5f);
		Assert.Contains(GameContants.NumberToString(Save.GetEarnedGold()), screen.pausePanel.earnedGoldText.text);
		Save.ModifyBonusGold(25);
		long gold = Save.GetGold();
		Commands.Tap("PausePanel.ClickMainMenu");
		Player.Run(1);
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
		Assert.Equal(gold + 25, Save.GetGold());
	}

	[Fact]
	public void EachRunShowsItsOwnGoldAndPaysItsBonusOnce()
	{
		Launch.ToCastle(prepare: save => save.FinishTutorial(GameContants.Tutorial.FirstFight.Value));
		// The save is given gold and then has some taken away before the run, so it already holds
		// gold that this run did not earn.
		Save.ModifyGold(1000);
		Save.ModifyGold(-600);
		GameplayScreen screen = EnterFromCastle(1, 1, new[] { "KNIGHT" });
		Commands.Tap("GameplayScreen.ShowPausePanel");
		// The run has earned nothing yet, and the earned-gold text must begin with "0<".
		Assert.StartsWith("0<", screen.pausePanel.earnedGoldText.text);
		Save.ModifyBonusGold(25);
		long gold = Save.GetGold();
		Commands.Tap("PausePanel.ClickMainMenu");
		Assert.Equal(gold + 25, Save.GetGold());

		// A second run with no bonus added: leaving must leave the gold as it was, so the first
		// run's bonus is not paid again.
		EnterFromCastle(1, 1, new[] { "KNIGHT" });
		Commands.Tap("GameplayScreen.ShowPausePanel");
		gold = Save.GetGold();
		Commands.Tap("PausePanel.ClickMainMenu");
		Assert.Equal(gold, Save.GetGold());
	}

	[Fact]
	public void MainMenuWhileAUnitTurnIsQueuedEndsTheRunQuietly()
	{
		EnterPastTutorial(1, 1, "KNIGHT");
		Player.Run(1);
		Commands.Tap("GameplayScreen.ShowPausePanel");
		// A living monster's turn is started by hand while paused, so a turn is pending when the
		// run ends.
		Gameplay.monsters.First(monster => !monster.IsDead()).NextTurn();
		var errors = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Error;
		// Console.Error is redirected to a buffer to catch any error the ended turn writes. The
		// finally block puts the original stream back even if the tap throws.
		Console.SetError(errors);
		try
		{
			Commands.Tap("PausePanel.ClickMainMenu");
			Player.Run(1);
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.NotNull(GameManager.Instance.GetCurrentScreen<PartyScreen>());
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void GameSpeedUpgradeSpeedsTheRunAndTheSpeedButtonFlips()
	{
		// Writes the GameSpeed upgrade level straight into the save's upgrade levels before the
		// castle loads.
		Launch.ToCastle(prepare: save => save.partyUpgradeLevels[GameContants.PartyUpgrade.GameSpeed.Value] = 1);
		Save.FinishTutorial(GameContants.Tutorial.FirstFight.Value);
		EnterFromCastle(1, 1, new[] { "KNIGHT" });
		// The speed bonus in effect must equal GetGameSpeedValue(1) to three decimal places; each
		// ChangeSpeed tap then flips SPEED_MODE.
		Assert.Equal(GameContants.GetGameSpeedValue(1), GameContants.Values.GAME_SPEED_BONUS, 3);

		Commands.Tap("GameplayScreen.ChangeSpeed");
		Assert.True(GameContants.Values.SPEED_MODE);
		Commands.Tap("GameplayScreen.ChangeSpeed");
		Assert.False(GameContants.Values.SPEED_MODE);
	}

	[Fact]
	public void EachClassSkillsActOnceLearnt()
	{
		// The three parties between them cover all the classes tried here, and each is run on
		// floor 1 at level 10.
		string[][] parties = {
			new[] { "KNIGHT", "THIEF", "PRIEST", "ARCHER" },
			new[] { "WIZARD", "BARBARIAN", "DRUID", "PALADIN" },
			new[] { "TEMPLAR", "NECROMANCER", "KNIGHT" }
		};
		foreach (string[] party in parties)
		{
			EnterPastTutorial(1, 10, party);
			List<Hero> heroes = Gameplay.heroes.ToList();
			List<string> before = heroes.Select(StatLine).ToList();

			// Learnt in the castle; the party's stats are refreshed as the prepare screen does on closing.
			foreach (string heroClass in party.Distinct())
			{
				for (int skill = 0; skill < 4; skill++)
				{
					Save.GetHeroData(heroClass).UpgradeSkill(skill);
				}
			}
			// The stat lines are compared hero by hero in the order Gameplay.heroes gave them, and
			// each must differ after the refresh.
			Gameplay.RefreshHeroStats(true);
			for (int i = 0; i < heroes.Count; i++)
			{
				Assert.True(before[i] != StatLine(heroes[i]), heroes[i].heroClass + " gains its skill stats");
			}

			// The skills then play in the fight: the turn loop never stalls on any class.
			Assert.True(RunUntil(() => Save.GetCurrentFloor() >= 3, 180), string.Join(",", party) + " clear two floors");
			if (party.Contains("DRUID"))
			{
				// The druid's protector counts among Gameplay.heroes once it appears.
				Assert.True(RunUntil(() => Gameplay.heroes.Any(hero => hero is DruidProtector), 180), "the druid summons its protector");
			}
		}
	}

	[Fact]
	public void DropsFollowTheFloorMonsterLevelAndBossRules()
	{
		EnterPastTutorial(25, 1, "KNIGHT", "ARCHER");
		// Pausing stops the fight, so only the kills made by hand below change the save.
		Commands.Tap("GameplayScreen.Pause");
		Assert.Equal(GameplayManager.GetMonsterCount(25), Gameplay.monsters.Count);
		Assert.All(Gameplay.monsters, monster => Assert.Equal(GameContants.GetMonsterLevelByDungeonFloor(25), monster.level));

		// A monster's death pays gold of the floor (20 to 39 times floor^0.3), floor/10 shards and its exp to each member.
		Monster first = Gameplay.monsters[0];
		first.KillMySelf();
		// Worked example for floor 25: 25^0.3 is about 2.63, and the allowed gold lies between the
		// floor of MIN_GOLD_DROP times that and the floor of (MAX_GOLD_DROP - 1) times that.
		// Integer 25 / 10 gives the 2 shards.
		double scale = Math.Pow(25, 0.3f);
		Assert.InRange(Save.GetGold(), (long)Math.Floor(GameContants.Values.MIN_GOLD_DROP * scale), (long)Math.Floor((GameContants.Values.MAX_GOLD_DROP - 1) * scale));
		Assert.Equal(2, Save.GetShard());
		// The exp gained is read back as the knight's exp ratio times the exp needed at level 1,
		// rounded. The archer's ratio must be the same.
		Assert.Equal(GameContants.GetExpDrop(first.level), (long)Math.Round(Save.GetHeroData("KNIGHT").GetExpRatio() * GameContants.GetExpForLevelUp(1)));
		Assert.Equal(Save.GetHeroData("KNIGHT").GetExpRatio(), Save.GetHeroData("ARCHER").GetExpRatio());
		Assert.Equal(0, Save.GetBonusGold());

		// A second kill's exp levels both members up.
		Gameplay.monsters[1].KillMySelf();
		Assert.Equal(2, Save.GetHeroLevel("KNIGHT"));
		Assert.Equal(2, Save.GetHeroLevel("ARCHER"));

		// A boss drops five times the shards; an active free gold buff pays a bonus beside the gold.
		Gameplay.DropGold(GameContants.MonsterType.MeleeBoss.Value);
		// The boss drop adds 10 shards, five times the 2 of a floor-25 kill, after the two kills'
		// 2 each.
		Assert.Equal(2 + 2 + 10, Save.GetShard());
		Save.GiveFreeGoldBuff();
		// UpdateBonusGold(0) is called after the buff is given, before the gold is measured. The
		// bonus gold must then equal exactly the gold the weak monster's drop added.
		GameContants.UpdateBonusGold(0);
		long gold = Save.GetGold();
		Gameplay.DropGold(GameContants.MonsterType.MeleeWeak.Value);
		Assert.Equal(Save.GetGold() - gold, Save.GetBonusGold());
	}

	[Fact]
	public void TurnsHoldWhileWaitingAndBossesComeEveryHundredFloors()
	{
		// Floor 199 holds no boss; after it is cleared, the next floor, 200, must hold one.
		EnterPastTutorial(199, 100, "KNIGHT");
		Assert.DoesNotContain(Gameplay.monsters, monster => monster is Boss);
		Player.Run(2);

		// A boss panel holds the turn loop: the units finish their move and then stand still.
		Gameplay.SetHaveToWaitBeforeMove(true);
		Player.Run(1);
		string held = Snapshot();
		Player.Run(5);
		Assert.Equal(held, Snapshot());
		Gameplay.SetHaveToWaitBeforeMove(false);
		// After the wait is cleared, the test restarts the turn loop itself with NextTurn and the
		// standard delay, then expects the snapshot to change.
		Gameplay.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
		Assert.True(RunUntil(() => Snapshot() != held, 5));

		// Once floor 199 is cleared the heroes walk out, to the boss of floor 200; its hp bar shows.
		Gameplay.monsters.ForEach(monster => monster.KillMySelf());
		Assert.True(RunUntil(() => Save.GetCurrentFloor() == 200, 30));
		Boss boss = Assert.IsType<Boss>(Assert.Single(Gameplay.monsters));
		Assert.Equal(GameContants.Boss.Level200.Value, boss.bossKey);
		Assert.True(GameManager.Instance.GetCurrentScreen<GameplayScreen>().bossHpPanel.activeSelf);
	}

	#region A unit's damage, death, stone and moves
	[Fact]
	public void RedDemonsBlastHurtsAndDamageReductionLowersWhatAHitTakes()
	{
		// Floor 600 holds the single boss named Red Demon, fought by one level-100 knight.
		EnterPastTutorial(600, 100, "KNIGHT");
		Assert.Equal("Red Demon", Assert.IsType<Boss>(Assert.Single(Gameplay.monsters)).unitName);
		Hero knight = Gameplay.heroes.Single();
		Stats stats = knight.currentStats;
		Assert.True(RunUntil(() => stats.health.Current < stats.health.Max, 30), "the blast hurts a knight without reduction");

		Commands.Tap("GameplayScreen.Pause");
		// After a reset to full health with zero reduction, a 100 hit costs 100. With 25 reduction
		// it costs 75, so health ends at Max - 175.
		stats.ResetHp();
		stats.damageReduction.Set(0, 0);
		Assert.Equal(-100, knight.ModifyHealth(-100));
		// Raised as a shield or a mark raises it.
		stats.damageReduction.ModifyMax(25);
		Assert.Equal(-75, knight.ModifyHealth(-100));
		Assert.Equal(stats.health.Max - 175, stats.health.Current);
	}

	[Fact]
	public void AnImmortalUnitOutlivesALethalHit()
	{
		// The monster is paused, then made immortal. Both a damage call and a health change of
		// twice its max must leave it alive and still in its grid cell.
		EnterPastTutorial(1, 1, "KNIGHT");
		Commands.Tap("GameplayScreen.Pause");
		Monster monster = Gameplay.monsters[0];
		monster.SetImmortal(true);
		monster.ApplyDamage(monster.currentStats.health.Max * 2);
		monster.ModifyHealth(-monster.currentStats.health.Max * 2);
		Assert.False(monster.IsDead());
		Assert.True(monster.IsImmortal());
		Assert.Same(monster, Gameplay.dungeon.grid[monster.cellPosition].unit);
	}

	[Fact]
	public void AStoneResetMidStopLetsTheNextStoneHold()
	{
		EnterPastTutorial(1, 1, "KNIGHT");
		Commands.Tap("GameplayScreen.Pause");
		Hero knight = Gameplay.heroes.Single();
		// A Stonable is added and bound to the knight by hand, so the stop is tested without a
		// stoning skill.
		Stonable stone = knight.gameObject.AddComponent<Stonable>();
		stone.Init(knight);
		stone.ActivateStop(2);
		stone.Reset();
		Assert.True(knight.CanPerform());
		stone.ActivateStop(2);
		Assert.False(knight.CanPerform());
	}

	[Fact]
	public void AMoveToAPointNoPathReachesStaysPut()
	{
		EnterPastTutorial(1, 1, "KNIGHT");
		Commands.Tap("GameplayScreen.Pause");
		Hero knight = Gameplay.heroes.Single();
		Gamelogic.Grids.RectPoint cell = knight.cellPosition;
		var errors = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Error;
		Console.SetError(errors);
		try
		{
			// The corner of the wall ring: its two neighbours are walls too.
			knight.MoveToPoint(new Gamelogic.Grids.RectPoint(0, 0));
			Player.Run(1);
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.Equal("", errors.ToString());
		Assert.Equal(cell, knight.cellPosition);
	}

	[Fact]
	public void ACritAddsItsCriticalDamagePercent()
	{
		// Attack fixed at 100 with a crit chance of 100 makes every hit a crit. With 50 crit
		// damage 100 becomes 150; with 0 it stays 100.
		Stats stats = Stats.CreateBasedStats();
		stats.minAttack.Set(100, 100);
		stats.maxAttack.Set(100, 100);
		stats.criticalChance.Set(100, 100);
		stats.criticalDamage.Set(50, 50);
		Assert.Equal(150, stats.GetBasicDamage().GetDamage());
		Assert.Equal(150, stats.GetFinalDamageAfterCrit(100));
		stats.criticalDamage.Set(0, 0);
		Assert.Equal(100, stats.GetFinalDamageAfterCrit(100));
	}
	#endregion

	/// <summary>
	/// Joins the max values of eight of the hero's stats, so any change to one of them changes the
	/// string.
	/// </summary>
	static string StatLine(Hero hero)
	{
		Stats stats = hero.currentStats;
		return string.Join(",", stats.health.Max, stats.minAttack.Max, stats.maxAttack.Max, stats.evasionChance.Max,
			stats.criticalChance.Max, stats.criticalDamage.Max, stats.damageReduction.Max, stats.healthRegenPercentage.Max);
	}

	/// <summary>
	/// Heroes come first and then monsters, each as cell ":" current health, separated by ";".
	/// </summary>
	internal static string Snapshot()
	{
		return string.Join(";", Gameplay.heroes.Cast<Unit>().Concat(Gameplay.monsters)
			.Select(unit => unit.cellPosition + ":" + unit.currentStats.health.Current));
	}

	[Fact]
	public void LeavingTheBossPanelStopsAndResetsTheAutoRestartCountdown()
	{
		// Universe 2 and the AutoRestart upgrade level are written into the save before the castle
		// loads, so the boss panel on floor 100 runs its restart countdown.
		Launch.ToCastle(prepare: save =>
		{
			save.FinishTutorial(GameContants.Tutorial.FirstFight.Value);
			save.partyUpgradeLevels[GameContants.PartyUpgrade.AutoRestart.Value] = 1;
			save.currentUniverse = 2;
		});
		GameplayScreen screen = EnterFromCastle(100, 100, new[] { "KNIGHT", "BARBARIAN" });
		Boss boss = Assert.IsType<Boss>(Assert.Single(Gameplay.monsters));
		boss.KillMySelf();
		Commands.Tap("GameplayScreen.ShowBossPanel");
		Player.Run(2.5f);

		// Closed partway through the countdown, the boss floor is not restarted behind the player's back.
		int plays = Save.GetPlayTimeCounts();
		Commands.Tap("GameplayScreen.CloseBossPanel");
		Player.Run(6);
		Assert.Equal(plays, Save.GetPlayTimeCounts());

		// Continued partway through, the next countdown starts again from five seconds.
		screen.ShowBossPanel(boss.bossKey);
		Player.Run(2.5f);
		// The panel is shown again right after Continue, and its restart text must end in "(5)".
		Commands.Tap("GameplayScreen.ContinueFromBossPanel");
		screen.ShowBossPanel(boss.bossKey);
		Assert.EndsWith("(5)", screen.bossPanel.restartText.text);
	}
}
