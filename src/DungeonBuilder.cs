/*
 * One dungeon floor: a rectangle of DungeonCells (child objects) on a Gamelogic rect grid, walled
 * by a ring of obstacle cells so that every inner cell has four neighbours, with the exit on the
 * top inner row. map turns world positions into grid points and back. Shake moves the main
 * camera for a moment; it is stopped and the camera put back when the floor is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;

public class DungeonBuilder : MonoBehaviour
{
	public const int Width = 7;
	public const int Height = 10;

	public RectGrid<DungeonCell> grid;
	public IMap3D<RectPoint> map;
	public RectPoint exitPoint;

	private Sequence shakeSequence;
	private Vector3 cameraOrigin;

	public void Build()
	{
		map = new RectMap(1f, 1f, transform.position - new Vector3((Width - 1) / 2f, (Height - 1) / 2f, 0f));
		grid = BuildWalledGrid(transform, Width, Height, map, () =>
		{
			GameObject cellObject = new GameObject("Cell");
			cellObject.AddComponent<SpriteRenderer>();
			return cellObject.AddComponent<DungeonCell>();
		});
		exitPoint = new RectPoint(Width / 2, Height - 2);
	}

	/// <summary>
	/// A rectangle of cells made by newCell, placed by the map under parent; the outer ring is wall.
	/// The castle builds its grid the same way.
	/// </summary>
	public static RectGrid<DungeonCell> BuildWalledGrid(Transform parent, int width, int height, IMap3D<RectPoint> map, System.Func<DungeonCell> newCell)
	{
		RectGrid<DungeonCell> cells = new RectGrid<DungeonCell>(width, height);
		foreach (RectPoint point in cells)
		{
			DungeonCell cell = newCell();
			cell.gameObject.name = "Cell" + point.X + "_" + point.Y;
			cell.transform.SetParent(parent);
			cell.transform.position = map[point];
			bool wall = point.X == 0 || point.Y == 0 || point.X == width - 1 || point.Y == height - 1;
			cell.walkable = !wall;
			cell.obstacle = wall;
			cells[point] = cell;
		}
		return cells;
	}

	/// <summary>
	/// Inner cells nobody stands on, other than the exit, within the rows given.
	/// </summary>
	public List<RectPoint> GetFreePoints(int minY, int maxY)
	{
		return grid.Where(point => point.Y >= minY && point.Y <= maxY && point != exitPoint
			&& grid[point].walkable && !grid[point].obstacle && !grid[point].HasUnit()).ToList();
	}

	/// <summary>
	/// The free inner cell nearest to the point, or the point itself when none is left.
	/// </summary>
	public RectPoint GetFreePointNear(RectPoint point)
	{
		List<RectPoint> free = GetFreePoints(1, Height - 2);
		if (free.Count == 0)
		{
			return point;
		}
		return free.OrderBy(p => p.DistanceFrom(point)).First();
	}

	/// <summary>
	/// Puts the unit on the cell: moves it there and marks the cell as taken. Monsters also block
	/// the cell, as their moves do.
	/// </summary>
	public void PlaceUnit(Unit unit, RectPoint point)
	{
		unit.cellPosition = point;
		unit.transform.position = grid[point].transform.position;
		grid[point].unit = unit;
		if (unit.unitType == Unit.UnitType.Monster)
		{
			grid[point].walkable = false;
		}
	}

	public void ResetColoredGrids()
	{
		foreach (RectPoint point in grid)
		{
			SpriteRenderer renderer = grid[point].GetComponent<SpriteRenderer>();
			if (renderer != null)
			{
				renderer.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Shakes the camera for duration seconds; strength scales the offsets (0.1 world units each).
	/// </summary>
	public void Shake(float duration, int strength)
	{
		Camera camera = Camera.main;
		if (camera == null)
		{
			return;
		}
		StopShake();
		cameraOrigin = camera.transform.position;

		int steps = 6;
		float stepTime = duration / (steps + 1);
		float size = 0.1f * strength;
		shakeSequence = DOTween.Sequence();
		for (int i = 0; i < steps; i++)
		{
			Vector3 offset = new Vector3(Random.Range(-size, size), Random.Range(-size, size), 0f);
			shakeSequence.Append(camera.transform.DOMove(cameraOrigin + offset, stepTime));
		}
		shakeSequence.Append(camera.transform.DOMove(cameraOrigin, stepTime));
		shakeSequence.Play();
	}

	void StopShake()
	{
		if (shakeSequence != null && shakeSequence.IsPlaying())
		{
			shakeSequence.Kill();
			if (Camera.main != null)
			{
				Camera.main.transform.position = cameraOrigin;
			}
		}
		shakeSequence = null;
	}

	void OnDestroy()
	{
		StopShake();
	}
}
