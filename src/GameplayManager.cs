/*
 * Runs a dungeon run. GenerateDungeon builds the party from the saved party slots (each hero
 * prefab instantiated and initialised with its level and equipment stats) and the floor: a
 * DungeonBuilder grid with the monsters of the floor's DungeonPreset, or the boss every 100
 * floors. The battle is a turn loop: NextTurn waits, then the next living unit (heroes first, then
 * monsters) plays its turn and calls NextTurn again when its moves end. Only one turn is ever
 * pending, and while paused or waiting (boss panels) the call is held until play goes on. Rewards
 * come from Monster.OnDie (DropExp, DropGold); once every monster is dead the heroes walk to the
 * exit and NextDungeon opens the next floor. A dead party shows the game over panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;

public class GameplayManager : MonoBehaviour
{
	[HideInInspector]
	public static GameplayManager Instance;

	public DungeonBuilder dungeon;
	public List<Hero> heroes = new List<Hero>();
	public List<Monster> monsters = new List<Monster>();

	private bool isPaused;
	private bool haveToWaitBeforeMove;
	private bool isGameOver;
	/// <summary>
	/// A NextTurn that came while paused or waiting; it is played once play goes on.
	/// </summary>
	private bool turnPending;
	private int turnIndex = -1;
	private Sequence turnSequence;
	private double playTime;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Counts play time, and drops the run once the gameplay screen is gone (back to the castle).
	/// </summary>
	void Update()
	{
		if (dungeon == null)
		{
			return;
		}
		if (GetScreen() == null)
		{
			ClearRun();
			return;
		}
		if (!isPaused && !isGameOver)
		{
			playTime += Time.deltaTime;
		}
	}

	void OnDestroy()
	{
		KillTurn();
	}

	GameplayScreen GetScreen()
	{
		return GameManager.Instance != null ? GameManager.Instance.GetCurrentScreen<GameplayScreen>() : null;
	}

	public static void CreateNumber(Unit unit, int number, bool isCrit, Color color)
	{
		if (Instance == null || unit == null)
		{
			return;
		}
		Instance.CreateTextNumber(unit.transform, number.ToString(), isCrit, unit.transform.position, color);
	}

	/// <summary>
	/// A floating text that rises above the position and disappears; crits are shown larger.
	/// </summary>
	public void CreateTextNumber(Transform parent, string text, bool isCrit, Vector3 position, Color color)
	{
		GameObject number = new GameObject("Number");
		number.transform.SetParent(parent);
		number.transform.position = position + new Vector3(0f, 0.5f, 0f);
		number.transform.localScale = Vector3.one * (isCrit ? 1.5f : 1f);
		number.AddComponent<TextMesh>().text = isCrit ? text + "!" : text;
		number.GetComponent<MeshRenderer>().material.color = color;

		float time = GameContants.Values.NUMBER_TEXT_MOVE_TIME;
		DOTween.Sequence()
			.Append(number.transform.DOMoveY(number.transform.position.y + 0.6f, time * 3))
			.AppendCallback(() => Destroy(number))
			.Play();
	}

	#region turns
	public void NextTurn(float delay = 0f)
	{
		if (dungeon == null || isGameOver)
		{
			return;
		}
		if (isPaused || haveToWaitBeforeMove)
		{
			turnPending = true;
			return;
		}

		KillTurn();
		turnSequence = DOTween.Sequence();
		turnSequence.AppendInterval(Math.Max(GameContants.GetValueConstant(delay), 0.01f))
			.AppendCallback(PlayNextUnit)
			.Play();
	}

	/// <summary>
	/// Gives the turn to the next living unit still on the floor; a new round starts when the
	/// order wraps.
	/// </summary>
	void PlayNextUnit()
	{
		turnSequence = null;
		if (dungeon == null || isGameOver)
		{
			return;
		}
		if (isPaused || haveToWaitBeforeMove)
		{
			turnPending = true;
			return;
		}

		List<Unit> units = heroes.Cast<Unit>().Concat(monsters.Cast<Unit>()).ToList();
		for (int tries = 0; tries < units.Count; tries++)
		{
			turnIndex++;
			if (turnIndex >= units.Count)
			{
				turnIndex = 0;
				OnNewRound(units);
			}
			Unit unit = units[turnIndex];
			if (!CanPlayTurn(unit))
			{
				continue;
			}
			unit.NextTurn();
			return;
		}
		CheckHeroAtExitPoint();
	}

	bool CanPlayTurn(Unit unit)
	{
		if (unit == null || unit.IsDead() || !unit.gameObject.activeInHierarchy)
		{
			return false;
		}
		Hero hero = unit as Hero;
		return hero == null || !hero.atExitPoint;
	}

	/// <summary>
	/// Each living unit regenerates health and casts its next-turn passives against its enemies.
	/// </summary>
	void OnNewRound(List<Unit> units)
	{
		foreach (Unit unit in units)
		{
			if (unit == null || unit.IsDead())
			{
				continue;
			}
			PassiveHealthRegen regen = unit.GetComponent<PassiveHealthRegen>();
			if (regen != null && regen.caster == unit && regen.CanCast())
			{
				regen.Cast(null);
			}
			List<Unit> enemies = unit.unitType == Unit.UnitType.Hero ? monsters.Cast<Unit>().ToList() : heroes.Cast<Unit>().ToList();
			unit.OnNextTurns(enemies);
		}
	}

	void KillTurn()
	{
		if (turnSequence != null)
		{
			turnSequence.Kill();
			turnSequence = null;
		}
	}

	public void SetPause(bool pause)
	{
		isPaused = pause;
		if (!pause && turnPending)
		{
			turnPending = false;
			NextTurn(GameContants.Values.NEXT_TURN_DELAY);
		}
	}

	/// <summary>
	/// While set (a boss panel is open) the turn loop holds; the panel's buttons clear it and call
	/// NextTurn themselves.
	/// </summary>
	public void SetHaveToWaitBeforeMove(bool haveToWait)
	{
		haveToWaitBeforeMove = haveToWait;
		if (!haveToWait)
		{
			turnPending = false;
		}
	}
	#endregion

	#region dungeon
	/// <summary>
	/// A new run on the current floor with the party from the save. With the tutorial
	/// conversation showing, the first turn waits for its button (GameplayScreen calls NextTurn).
	/// </summary>
	public void GenerateDungeon(bool isShowingTutorial)
	{
		ClearRun();
		isGameOver = false;
		isPaused = false;
		haveToWaitBeforeMove = false;
		turnPending = false;
		playTime = 0;

		CreateHeroes();
		BuildFloor();

		if (!isShowingTutorial)
		{
			NextTurn(0.35f);
		}
	}

	public void Restart()
	{
		GameplayScreen screen = GetScreen();
		if (screen != null)
		{
			screen.SetEnablePauseButton(true);
			screen.SetEnableFloorPanel(true);
			screen.UpdateGoldText();
			screen.UpdateShardText();
		}
		GenerateDungeon(false);
	}

	/// <summary>
	/// The party left through the exit: the floor goes up (and is saved) and the next floor is
	/// built around the same heroes.
	/// </summary>
	public void NextDungeon()
	{
		GameDataManager.Instance.GetNewSavedGame().NextFloor();
		foreach (Hero hero in heroes.Where(hero => !hero.IsDead()))
		{
			hero.OnMovedToNewDungeon();
		}
		BuildFloor();
		NextTurn(0.35f);
	}

	/// <summary>
	/// Play goes on after the boss: the heroes head for the exit.
	/// </summary>
	public void ContinueFromBossLevel()
	{
		SetHaveToWaitBeforeMove(false);
		NextTurn(GameContants.Values.NEXT_TURN_DELAY);
	}

	/// <summary>
	/// Opens the next floor once every monster is dead and every living hero stands at the exit.
	/// </summary>
	public void CheckHeroAtExitPoint()
	{
		if (dungeon == null || isGameOver || !IsAllMonsterDied())
		{
			return;
		}
		List<Hero> living = heroes.FindAll(hero => !hero.IsDead());
		if (living.Count > 0 && living.All(hero => hero.atExitPoint))
		{
			NextDungeon();
		}
	}

	public bool AllMonsterDie()
	{
		return IsAllMonsterDied();
	}

	public bool IsAllMonsterDied()
	{
		return monsters.All(monster => monster == null || monster.IsDead());
	}

	void ClearRun()
	{
		KillTurn();
		ClearFloor();
		foreach (Hero hero in heroes)
		{
			if (hero != null)
			{
				Destroy(hero.gameObject);
			}
		}
		heroes = new List<Hero>();
	}

	/// <summary>
	/// Destroys the previous floor with its cells and monsters.
	/// </summary>
	void ClearFloor()
	{
		if (dungeon != null)
		{
			Destroy(dungeon.gameObject);
		}
		dungeon = null;
		monsters = new List<Monster>();
		turnIndex = -1;
	}

	void CreateHeroes()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		GameplayScreen screen = GetScreen();
		for (int slotIndex = 0; slotIndex < savedGame.partySlots.Count; slotIndex++)
		{
			string heroClass = savedGame.GetHeroClassFromPartyIndex(slotIndex);
			if (heroClass.Equals(GameContants.HeroClass.None.Value))
			{
				continue;
			}

			Hero hero = Instantiate(GameDataManager.Instance.GetHeroPrefab(heroClass));
			hero.name = heroClass;
			hero.transform.SetParent(transform);
			hero.unitType = Unit.UnitType.Hero;
			hero.castleIndex = slotIndex;
			hero.SetHeroName(savedGame.GetHeroNameFromPartyIndex(slotIndex));
			InitHero(hero, slotIndex);
			int index = heroes.Count;
			heroes.Add(hero);

			if (screen != null && index < screen.hpBars.Count)
			{
				screen.hpBars[index].AttachedUnit = hero;
				screen.hpBars[index].SetHeroClass(heroClass);
				screen.hpBars[index].gameObject.SetActive(true);
			}
			if (screen != null && index < screen.heroPanels.Count)
			{
				screen.heroPanels[index].Init(hero);
			}
		}

		foreach (Hero hero in heroes)
		{
			hero.ApplyBonusStatsToPartyMember(heroes);
		}
		UpdatePartyBonuses();
		UpdateFirstNecromancer();
	}

	void InitHero(Hero hero, int slotIndex)
	{
		int level = GameDataManager.Instance.GetNewSavedGame().GetHeroLevel(hero.heroClass);
		hero.Init(level, GetEquipmentStats(slotIndex));
		InitHealthRegen(hero);
	}

	/// <summary>
	/// The summed stats of the items the party slot wears.
	/// </summary>
	Stats GetEquipmentStats(int slotIndex)
	{
		Stats stats = new Stats();
		SavedInventory inventory = GameDataManager.Instance.GetSavedInventory();
		if (slotIndex >= inventory.partyMemberEquipments.Count)
		{
			return stats;
		}
		SavedInventory.PartyMemberEquipment member = inventory.GetPartyMemberEquipment(slotIndex);
		if (member == null || member.equipments == null)
		{
			return stats;
		}
		foreach (int index in member.equipments.Values)
		{
			if (index > -1)
			{
				stats.Add(GameDataManager.Instance.equipmentDatabase.GetEquipment(inventory.GetEquipment(index)).GetAllStats());
			}
		}
		return stats;
	}

	void InitHealthRegen(Unit unit)
	{
		PassiveHealthRegen regen = unit.GetComponent<PassiveHealthRegen>();
		if (regen == null)
		{
			regen = GameDataManager.Instance.GeneratePassiveHealthRegen();
			regen.Init(unit, true);
			return;
		}
		regen.Init(unit, false);
	}

	/// <summary>
	/// Exp, game speed and gold bonuses of the party, from the save and the heroes' stats.
	/// </summary>
	void UpdatePartyBonuses()
	{
		GameContants.UpdateExpMultiplierBonus(heroes);
		GameContants.UpdateGameSpeedBonus(heroes.Sum(hero => hero.currentStats.gameSpeedBonus.Max));
		GameContants.UpdateBonusGold(heroes.Sum(hero => hero.currentStats.goldBonus.Max) / 100f);
	}

	/// <summary>
	/// Builds the current floor: the grid, the living heroes on the bottom row and the monsters
	/// (or the boss) in the upper rows.
	/// </summary>
	void BuildFloor()
	{
		ClearFloor();
		GameObject dungeonObject = new GameObject("Dungeon");
		dungeonObject.transform.SetParent(transform);
		dungeon = dungeonObject.AddComponent<DungeonBuilder>();
		dungeon.Build();

		List<RectPoint> heroPoints = dungeon.GetFreePoints(1, 2);
		foreach (Hero hero in heroes)
		{
			hero.atExitPoint = false;
			if (hero.IsDead() || heroPoints.Count == 0)
			{
				continue;
			}
			dungeon.PlaceUnit(hero, heroPoints[0]);
			heroPoints.RemoveAt(0);
			hero.FadeIn();
			hero.OnArrivedToNewDungeon();
		}

		int floor = GameDataManager.Instance.GetNewSavedGame().GetCurrentFloor();
		int level = GameContants.GetMonsterLevelByDungeonFloor(floor);
		GameplayScreen screen = GetScreen();
		bool isBossFloor = floor >= 100 && floor % 100 == 0;
		if (isBossFloor)
		{
			Monster boss = SpawnMonster(GameDataManager.Instance.GetBossPrefab(), level, new RectPoint(DungeonBuilder.Width / 2, DungeonBuilder.Height - 3));
			if (screen != null)
			{
				screen.SetBoss(boss);
			}
		}
		else
		{
			DungeonPreset preset = GameDataManager.Instance.GetDungeonCurrentDungeonPreset();
			List<RectPoint> points = dungeon.GetFreePoints(DungeonBuilder.Height / 2, DungeonBuilder.Height - 3);
			for (int i = 0; i < GetMonsterCount(floor) && points.Count > 0; i++)
			{
				RectPoint point = points[UnityEngine.Random.Range(0, points.Count)];
				points.Remove(point);
				SpawnMonster(preset.GetRandomMonster(), level, point);
			}
		}

		if (screen != null)
		{
			screen.SetEnableBossPanel(isBossFloor);
			screen.UpdateDungeonFloorText();
		}
	}

	/// <summary>
	/// Two monsters on the first floors of each ten, one more every three floors, at most five.
	/// </summary>
	public static int GetMonsterCount(int floor)
	{
		return Math.Min(2 + (floor % 10) / 3, 5);
	}

	Monster SpawnMonster(Monster prefab, int level, RectPoint point)
	{
		Monster monster = Instantiate(prefab);
		monster.transform.SetParent(dungeon.transform);
		monster.unitType = Unit.UnitType.Monster;
		monster.Init(level, new Stats());
		foreach (PassiveAfterGotAttacked passive in monster.GetComponents<PassiveAfterGotAttacked>())
		{
			monster.AddAfterGotAttackedPassive(passive, false);
		}
		InitHealthRegen(monster);
		dungeon.PlaceUnit(monster, point);
		monsters.Add(monster);
		return monster;
	}
	#endregion

	#region rewards
	/// <summary>
	/// The exp of a monster of that level goes to every party member; a hero that levels up is
	/// told so.
	/// </summary>
	public void DropExp(int level)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.AddExpToHeroes(GameContants.GetExpDrop(level));
		foreach (Hero hero in heroes)
		{
			if (hero.GetType() != typeof(DruidProtector) && savedGame.GetHeroLevel(hero.heroClass) > hero.level)
			{
				hero.level = savedGame.GetHeroLevel(hero.heroClass);
				hero.LevelUp();
				CreateTextNumber(hero.transform, "LEVEL UP", false, hero.transform.position, new Color(255f, 255f, 0f));
			}
		}
	}

	/// <summary>
	/// Gold of the floor (its bonus part is kept aside by GetGoldDrop) and shards, more for a boss.
	/// </summary>
	public void DropGold(string monsterType)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int floor = savedGame.GetCurrentFloor();
		bool isBoss = monsterType.Equals(GameContants.MonsterType.MeleeBoss.Value) || monsterType.Equals(GameContants.MonsterType.RangeBoss.Value);

		savedGame.ModifyGold(GameContants.GetGoldDrop(floor));
		int shard = GameContants.GetShardDrop(floor, isBoss);
		if (shard > 0)
		{
			savedGame.ModifyShard(shard);
		}

		GameplayScreen screen = GetScreen();
		if (screen != null)
		{
			screen.UpdateGoldText();
			screen.UpdateShardText();
		}
	}

	public double GetTotalPlayTime()
	{
		return playTime;
	}
	#endregion

	#region notifications
	/// <summary>
	/// Every living hero hears of the hit; when none is left standing the run is over.
	/// </summary>
	public void OnNotifiedHeroGotAttack()
	{
		if (isGameOver)
		{
			return;
		}
		foreach (Hero hero in heroes.ToList())
		{
			if (!hero.IsDead())
			{
				hero.OnReceivedGotAttacked();
			}
		}

		if (heroes.Count > 0 && heroes.All(hero => hero.IsDead()))
		{
			isGameOver = true;
			KillTurn();
			GameplayScreen screen = GetScreen();
			if (screen != null)
			{
				screen.ShowGameOverScreen();
			}
		}
	}

	public void OnNotifiedMonsterDie(Monster monster)
	{
		foreach (Hero hero in heroes.ToList())
		{
			if (!hero.IsDead())
			{
				hero.OnEnemyDied(monster);
			}
		}

		Boss boss = monster as Boss;
		if (boss != null)
		{
			OnBossDefeated(boss);
		}
	}

	/// <summary>
	/// Its summons fall with the boss; the save records the kill, an artifact may drop (always on
	/// the first kill) and the result panels hold the turn loop.
	/// </summary>
	void OnBossDefeated(Boss boss)
	{
		foreach (Monster monster in monsters.ToList())
		{
			if (monster != boss && !monster.IsDead())
			{
				monster.KillMySelf();
			}
		}

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		bool isFirstDrop = !savedGame.IsBossDefeated(boss.bossKey);
		savedGame.DefeatBoss(boss.bossKey);
		int artifactIndex = GameContants.DropArtifact(boss.bossKey, isFirstDrop);

		SetHaveToWaitBeforeMove(true);
		GameplayScreen screen = GetScreen();
		if (screen == null)
		{
			return;
		}
		if (artifactIndex >= 0)
		{
			screen.ShowUnlockArtifactPanel(boss.bossKey, artifactIndex);
		}
		else
		{
			screen.ShowBossPanel(boss.bossKey);
		}
	}
	#endregion

	#region summons
	/// <summary>
	/// A hero's summon (the druid's protector) joins the party next to the first living hero.
	/// </summary>
	public void AddSummonUnit(Unit unit)
	{
		Hero near = heroes.FirstOrDefault(hero => !hero.IsDead() && !hero.atExitPoint);
		unit.transform.SetParent(transform);
		unit.unitType = Unit.UnitType.Hero;
		unit.gameObject.SetActive(true);
		dungeon.PlaceUnit(unit, dungeon.GetFreePointNear(near != null ? near.cellPosition : dungeon.exitPoint));
		InitHealthRegen(unit);
		Hero summon = unit as Hero;
		if (summon != null && !heroes.Contains(summon))
		{
			heroes.Add(summon);
		}
	}

	/// <summary>
	/// A monster's summon (the vampire's bats) joins the monsters next to the first living one.
	/// </summary>
	public void AddSummonMonsterUnit(Monster monster)
	{
		monster.transform.SetParent(dungeon.transform);
		monster.unitType = Unit.UnitType.Monster;
		monster.gameObject.SetActive(true);
		InitHealthRegen(monster);
		ReSummonMonsterUnit(monster);
	}

	public void ReSummonMonsterUnit(Monster monster)
	{
		Monster near = monsters.FirstOrDefault(m => m != monster && !m.IsDead());
		RectPoint point = dungeon.GetFreePointNear(near != null ? near.cellPosition : dungeon.exitPoint);
		monster.gameObject.SetActive(true);
		dungeon.PlaceUnit(monster, point);
		monster.FadeIn();
		if (!monsters.Contains(monster))
		{
			monsters.Add(monster);
		}
	}

	public void RemoveUnits(Predicate<Unit> match)
	{
		heroes.RemoveAll(hero => match(hero));
		monsters.RemoveAll(monster => match(monster));
	}
	#endregion

	/// <summary>
	/// Re-initialises every hero with its saved level and equipment; health keeps its share of
	/// the maximum unless resetHp.
	/// </summary>
	public void RefreshHeroStats(bool resetHp)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		for (int slotIndex = 0; slotIndex < savedGame.partySlots.Count; slotIndex++)
		{
			string heroClass = savedGame.GetHeroClassFromPartyIndex(slotIndex);
			Hero hero = heroes.FirstOrDefault(h => h.castleIndex == slotIndex && h.heroClass == heroClass);
			if (hero == null || hero.IsDead())
			{
				continue;
			}
			float ratio = (float)hero.currentStats.health.Ratio;
			InitHero(hero, slotIndex);
			if (!resetHp)
			{
				float max = hero.currentStats.health.Max;
				hero.currentStats.health.Set(Math.Max(1f, Mathf.Ceil(max * ratio)), max);
			}
		}
		foreach (Hero hero in heroes)
		{
			hero.ApplyBonusStatsToPartyMember(heroes);
		}
		UpdatePartyBonuses();
	}

	/// <summary>
	/// The first living Necromancer of the party takes the first-necromancer role.
	/// </summary>
	public void UpdateFirstNecromancer()
	{
		Necromancer first = heroes.OfType<Necromancer>().FirstOrDefault(necromancer => !necromancer.IsDead());
		if (first != null)
		{
			first.SetIsFirstNecromancer();
		}
	}
}
