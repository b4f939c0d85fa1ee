// Skeleton: behaviour pending (issue 5).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameplayManager : MonoBehaviour
{
	[HideInInspector]
	public static GameplayManager Instance;

	public DungeonBuilder dungeon;
	public List<Hero> heroes = new List<Hero>();
	public List<Monster> monsters = new List<Monster>();

	void Awake()
	{
		Instance = this;
	}

	public static void CreateNumber(Unit unit, int number, bool isCrit, Color color)
	{
	}

	public void CreateTextNumber(Transform parent, string text, bool isCrit, Vector3 position, Color color)
	{
	}

	public void NextTurn(float delay = 0f)
	{
	}

	public void SetPause(bool pause)
	{
	}

	public void Restart()
	{
	}

	public void GenerateDungeon(bool isShowingTutorial)
	{
	}

	public void NextDungeon()
	{
	}

	public void ContinueFromBossLevel()
	{
	}

	public void CheckHeroAtExitPoint()
	{
	}

	public bool AllMonsterDie()
	{
		return false;
	}

	public bool IsAllMonsterDied()
	{
		return false;
	}

	public void DropExp(int level)
	{
	}

	public void DropGold(string monsterType)
	{
	}

	public double GetTotalPlayTime()
	{
		return 0;
	}

	public void OnNotifiedHeroGotAttack()
	{
	}

	public void OnNotifiedMonsterDie(Monster monster)
	{
	}

	public void AddSummonUnit(Unit unit)
	{
	}

	public void AddSummonMonsterUnit(Monster monster)
	{
	}

	public void ReSummonMonsterUnit(Monster monster)
	{
	}

	public void RemoveUnits(Predicate<Unit> match)
	{
	}

	public void RefreshHeroStats(bool resetHp)
	{
	}

	public void SetHaveToWaitBeforeMove(bool haveToWait)
	{
	}

	public void UpdateFirstNecromancer()
	{
	}
}
