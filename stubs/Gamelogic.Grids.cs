// Stand-in for the Gamelogic Grids asset (Gamelogic.Grids): rect points, a rectangular grid, a world-to-grid map,
// point lists and A* search over the four rect neighbours.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>A cell coordinate on a rectangular grid.</summary>
	[Serializable]
	public struct RectPoint : IEquatable<RectPoint>
	{
		public int X { get; }
		public int Y { get; }

		public RectPoint(int x, int y)
		{
			X = x;
			Y = y;
		}

		/// <summary>Manhattan distance: (0,0) to (3,4) is 7.</summary>
		public int DistanceFrom(RectPoint other) => Math.Abs(X - other.X) + Math.Abs(Y - other.Y);

		public bool Equals(RectPoint other) => X == other.X && Y == other.Y;
		public override bool Equals(object obj) => obj is RectPoint p && Equals(p);
		public override int GetHashCode() => HashCode.Combine(X, Y);
		public override string ToString() => "(" + X + ", " + Y + ")";

		public static bool operator ==(RectPoint a, RectPoint b) => a.Equals(b);
		public static bool operator !=(RectPoint a, RectPoint b) => !a.Equals(b);
		public static RectPoint operator +(RectPoint a, RectPoint b) => new RectPoint(a.X + b.X, a.Y + b.Y);
		public static RectPoint operator -(RectPoint a, RectPoint b) => new RectPoint(a.X - b.X, a.Y - b.Y);
	}

	/// <summary>A grid of cells addressed by points; enumerating it gives its points.</summary>
	public interface IGrid<TCell, TPoint> : IEnumerable<TPoint>
	{
		TCell this[TPoint point] { get; set; }
		bool Contains(TPoint point);
		IEnumerable<TPoint> GetNeighbors(TPoint point);
	}

	/// <summary>A width x height rectangle of cells, points (0,0) to (width-1, height-1).</summary>
	public class RectGrid<TCell> : IGrid<TCell, RectPoint>
	{
		static readonly RectPoint[] directions = { new RectPoint(1, 0), new RectPoint(-1, 0), new RectPoint(0, 1), new RectPoint(0, -1) };
		readonly TCell[,] cells;

		public int Width { get; }
		public int Height { get; }

		public RectGrid(int width, int height)
		{
			Width = width;
			Height = height;
			cells = new TCell[width, height];
		}

		/// <summary>Throws IndexOutOfRangeException off the grid; use GetCell to probe.</summary>
		public TCell this[RectPoint point]
		{
			get { return cells[point.X, point.Y]; }
			set { cells[point.X, point.Y] = value; }
		}

		/// <summary>The cell at the point, or null (default) off the grid.</summary>
		public TCell GetCell(RectPoint point) => Contains(point) ? cells[point.X, point.Y] : default(TCell);

		public bool Contains(RectPoint point) => point.X >= 0 && point.Y >= 0 && point.X < Width && point.Y < Height;

		public IEnumerable<RectPoint> GetNeighbors(RectPoint point)
		{
			foreach (RectPoint d in directions)
			{
				RectPoint n = point + d;
				if (Contains(n))
					yield return n;
			}
		}

		public IEnumerator<RectPoint> GetEnumerator()
		{
			for (int y = 0; y < Height; y++)
				for (int x = 0; x < Width; x++)
					yield return new RectPoint(x, y);
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Converts between world positions and grid points.</summary>
	public interface IMap3D<TPoint>
	{
		TPoint this[Vector3 worldPoint] { get; }
		Vector3 this[TPoint point] { get; }
	}

	/// <summary>Point (x,y) sits at origin + (x*cellWidth, y*cellHeight); a world position maps to the nearest point.</summary>
	public class RectMap : IMap3D<RectPoint>
	{
		readonly float cellWidth, cellHeight;
		readonly Vector3 origin;

		public RectMap(float cellWidth, float cellHeight, Vector3 origin)
		{
			this.cellWidth = cellWidth;
			this.cellHeight = cellHeight;
			this.origin = origin;
		}

		public RectPoint this[Vector3 worldPoint] => new RectPoint(
			(int)Math.Floor((worldPoint.x - origin.x) / cellWidth + 0.5f),
			(int)Math.Floor((worldPoint.y - origin.y) / cellHeight + 0.5f));

		public Vector3 this[RectPoint point] => new Vector3(origin.x + point.X * cellWidth, origin.y + point.Y * cellHeight, origin.z);
	}

	public class PointList<TPoint> : List<TPoint>
	{
		public PointList() { }
		public PointList(IEnumerable<TPoint> points) : base(points) { }
	}

	public static class PointListExtensions
	{
		/// <summary>A null sequence (no path) gives an empty list.</summary>
		public static PointList<TPoint> ToPointList<TPoint>(this IEnumerable<TPoint> points) =>
			points == null ? new PointList<TPoint>() : new PointList<TPoint>(points);
	}

	public static class Algorithms
	{
		/// <summary>
		/// A* from start to goal. The path includes both ends ([start] when they are equal); null when the goal cannot
		/// be reached. Cells other than the start and the goal must be accessible (a null cell never is); the goal
		/// itself may be occupied, so units can path to the cell of their target.
		/// </summary>
		public static IEnumerable<TPoint> AStar<TCell, TPoint>(this IGrid<TCell, TPoint> grid, TPoint start, TPoint goal,
			Func<TPoint, TPoint, float> heuristicCostEstimate, Func<TCell, bool> isAccessible,
			Func<TPoint, TPoint, float> neighborToNeighborCost)
		{
			if (!grid.Contains(start) || !grid.Contains(goal))
				return null;
			EqualityComparer<TPoint> eq = EqualityComparer<TPoint>.Default;
			var cost = new Dictionary<TPoint, float> { [start] = 0f };
			var cameFrom = new Dictionary<TPoint, TPoint>();
			var closed = new HashSet<TPoint>();
			var open = new PriorityQueue<TPoint, float>();
			open.Enqueue(start, heuristicCostEstimate(start, goal));
			while (open.TryDequeue(out TPoint current, out _))
			{
				if (eq.Equals(current, goal))
				{
					var path = new List<TPoint> { current };
					while (cameFrom.TryGetValue(current, out current))
						path.Add(current);
					path.Reverse();
					return path;
				}
				if (!closed.Add(current))
					continue;
				foreach (TPoint next in grid.GetNeighbors(current))
				{
					if (closed.Contains(next))
						continue;
					if (!eq.Equals(next, goal))
					{
						TCell cell = grid[next];
						if (cell == null || !isAccessible(cell))
							continue;
					}
					float g = cost[current] + neighborToNeighborCost(current, next);
					if (cost.TryGetValue(next, out float old) && old <= g)
						continue;
					cost[next] = g;
					cameFrom[next] = current;
					open.Enqueue(next, g + heuristicCostEstimate(next, goal));
				}
			}
			return null;
		}
	}
}
