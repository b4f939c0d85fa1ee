/*
 * The home castle: a walled grid of DungeonCells where the heroes for hire stand and wander, with the
 * merchant and the warp gate on cells of their own. The heroes are drawn from the unlocked classes, as
 * many as the base count plus the HeroPool upgrade gives, and are named by HeroNameGenerator. During a
 * tutorial they are made but stay hidden until the conversation calls GenerateHeroPosition; the first
 * of them is then a knight, whom the tutorial hires for free.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;

public class CastleBuilder : MonoBehaviour
{
	public RectGrid<DungeonCell> grid;
	public IMap3D<RectPoint> map;

	/// <summary>Cloned for every cell; the outer ring is wall, the rest floor.</summary>
	public DungeonCell cellPrefab;
	/// <summary>Placed by the scene; the cells under them are blocked.</summary>
	public Merchant merchant;
	public WarpGate warpGate;
	public int width = 9;
	public int height = 7;
	public float cellSize = 1f;
	/// <summary>Heroes in the castle before the HeroPool upgrade adds more.</summary>
	public int baseHeroCount = 3;
	/// <summary>Seconds between two wandering steps, and the length of a step.</summary>
	public float wanderInterval = 2f;
	public float moveTime = 0.5f;

	private List<Hero> heroes = new List<Hero>();
	private HeroNameGenerator nameGenerator;
	private bool isWandering;
	private float wanderTimer;

	public void BuildCastle(bool isShowingTutorial)
	{
		if (grid == null)
		{
			BuildGrid();
		}
		CreateHeroes(isShowingTutorial);
		if (!isShowingTutorial)
		{
			GenerateHeroPosition(true);
		}
		RefreshWarpGate();
	}

	private void BuildGrid()
	{
		Vector3 origin = transform.position - new Vector3((width - 1) * cellSize / 2f, (height - 1) * cellSize / 2f, 0f);
		map = new RectMap(cellSize, cellSize, origin);
		grid = DungeonBuilder.BuildWalledGrid(transform, width, height, map, () => Instantiate(cellPrefab));
		BlockCellUnder(merchant.transform);
		BlockCellUnder(warpGate.transform);
	}

	private void BlockCellUnder(Transform part)
	{
		DungeonCell cell = grid.GetCell(map[part.position]);
		if (cell != null)
		{
			cell.walkable = false;
			cell.obstacle = true;
		}
	}

	private void CreateHeroes(bool isShowingTutorial)
	{
		RemoveHeroesFromCastle(heroes);
		if (nameGenerator == null)
		{
			nameGenerator = HeroNameGenerator.Create();
		}
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		List<string> unlockedClasses = GameContants.GetAllHeroClass().FindAll(savedGame.IsHeroUnlocked);
		int poolLevel = System.Math.Max(0, (int)savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.HeroPool.Value));
		int count = baseHeroCount + GameContants.GetHeroPoolValue(poolLevel);
		for (int i = 0; i < count; i++)
		{
			string heroClass = isShowingTutorial && i == 0
				? GameContants.HeroClass.Knight.Value
				: unlockedClasses[Random.Range(0, unlockedClasses.Count)];
			Hero hero = Instantiate(GameDataManager.Instance.GetHeroPrefab(heroClass));
			// Hidden until GenerateHeroPosition places it.
			hero.gameObject.SetActive(false);
			hero.gameObject.name = "CastleHero" + i;
			hero.transform.SetParent(transform);
			hero.heroClass = heroClass;
			hero.castleIndex = i;
			hero.SetHeroName(nameGenerator.GetRandomHeroName());
			heroes.Add(hero);
		}
	}

	/// <summary>
	/// Puts every castle hero on a random free floor cell and shows it; with moveHeroes they then
	/// wander one step at a time.
	/// </summary>
	public void GenerateHeroPosition(bool moveHeroes)
	{
		foreach (Hero hero in heroes)
		{
			DOTween.Kill(hero.transform);
			if (hero.gameObject.activeSelf)
			{
				FreeCell(hero);
			}
		}
		List<RectPoint> freePoints = new List<RectPoint>();
		foreach (RectPoint point in grid)
		{
			if (grid[point].walkable && !grid[point].HasUnit())
			{
				freePoints.Add(point);
			}
		}
		foreach (Hero hero in heroes)
		{
			if (freePoints.Count == 0)
			{
				break;
			}
			int pick = Random.Range(0, freePoints.Count);
			RectPoint point = freePoints[pick];
			freePoints.RemoveAt(pick);
			hero.cellPosition = point;
			hero.transform.position = map[point];
			grid[point].unit = hero;
			grid[point].walkable = false;
			hero.gameObject.SetActive(true);
			hero.RefreshFreeBuff();
		}
		isWandering = moveHeroes;
		wanderTimer = wanderInterval;
	}

	private void FreeCell(Hero hero)
	{
		DungeonCell cell = grid.GetCell(hero.cellPosition);
		if (cell != null && cell.unit == hero)
		{
			cell.unit = null;
			cell.walkable = true;
		}
	}

	void Update()
	{
		if (!isWandering)
		{
			return;
		}
		wanderTimer -= Time.deltaTime;
		if (wanderTimer > 0f)
		{
			return;
		}
		wanderTimer = wanderInterval;
		foreach (Hero hero in heroes)
		{
			if (hero.gameObject.activeSelf)
			{
				hero.MoveInCastle(this, moveTime);
			}
		}
	}

	public List<Hero> GetAllHeroes()
	{
		return heroes;
	}

	/// <summary>The first knight in the castle, or null.</summary>
	public Hero GetKnight()
	{
		return heroes.Find(hero => hero.heroClass == GameContants.HeroClass.Knight.Value);
	}

	public Merchant GetMerchant()
	{
		return merchant;
	}

	public WarpGate GetWarpGate()
	{
		return warpGate;
	}

	public void RefreshFreeBuff()
	{
		foreach (Hero hero in heroes)
		{
			if (hero.gameObject.activeSelf)
			{
				hero.RefreshFreeBuff();
			}
		}
	}

	/// <summary>A new set of heroes (the paid reroll), placed and wandering at once.</summary>
	public void RefreshHero()
	{
		CreateHeroes(false);
		GenerateHeroPosition(true);
	}

	public void RefreshWarpGate()
	{
		warpGate.RefreshWarp();
	}

	/// <summary>A hired hero leaves the castle: its cell is freed and the object destroyed.</summary>
	public void RemoveHeroFromCastle(Hero hero)
	{
		if (!heroes.Remove(hero))
		{
			return;
		}
		DOTween.Kill(hero.transform);
		FreeCell(hero);
		Destroy(hero.gameObject);
	}

	public void RemoveHeroesFromCastle(List<Hero> heroes)
	{
		foreach (Hero hero in new List<Hero>(heroes))
		{
			RemoveHeroFromCastle(hero);
		}
	}

	public void SetEnableTouchHero(bool enable)
	{
		foreach (Hero hero in heroes)
		{
			hero.SetEnableTouch(enable);
		}
	}

	/// <summary>Leaving for the dungeon: the heroes stop where they are and take no more taps.</summary>
	public void Stop()
	{
		isWandering = false;
		foreach (Hero hero in heroes)
		{
			DOTween.Kill(hero.transform);
		}
		SetEnableTouchHero(false);
	}
}
