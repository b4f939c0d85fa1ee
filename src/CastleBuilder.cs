// Skeleton: behaviour pending (issue 4).
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

public class CastleBuilder : MonoBehaviour
{
	public RectGrid<DungeonCell> grid;
	public IMap3D<RectPoint> map;

	public void BuildCastle(bool isShowingTutorial)
	{
	}

	public void GenerateHeroPosition(bool moveHeroes)
	{
	}

	public List<Hero> GetAllHeroes()
	{
		return new List<Hero>();
	}

	public Hero GetKnight()
	{
		return null;
	}

	public Merchant GetMerchant()
	{
		return null;
	}

	public WarpGate GetWarpGate()
	{
		return null;
	}

	public void RefreshFreeBuff()
	{
	}

	public void RefreshHero()
	{
	}

	public void RefreshWarpGate()
	{
	}

	public void RemoveHeroFromCastle(Hero hero)
	{
	}

	public void RemoveHeroesFromCastle(List<Hero> heroes)
	{
	}

	public void SetEnableTouchHero(bool enable)
	{
	}

	public void Stop()
	{
	}
}
