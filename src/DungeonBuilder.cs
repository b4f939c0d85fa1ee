// Skeleton: behaviour pending (issue 5).
using Gamelogic.Grids;
using UnityEngine;

public class DungeonBuilder : MonoBehaviour
{
	public RectGrid<DungeonCell> grid;
	public IMap3D<RectPoint> map;
	public RectPoint exitPoint;

	public void ResetColoredGrids()
	{
	}

	public void Shake(float duration, int strength)
	{
	}
}
