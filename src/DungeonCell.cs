/*
 * One cell of the dungeon or castle grid: whether units may enter it, whether it holds an
 * obstacle, and the unit standing on it.
 */
using UnityEngine;

public class DungeonCell : MonoBehaviour
{
	public bool walkable = true;
	public bool obstacle;

	// Runtime state only; NonSerialized keeps it out of saved scenes and prefabs.
	[System.NonSerialized]
	public Unit unit;

	public bool HasUnit()
	{
		return unit != null;
	}

	public Unit GetUnit()
	{
		return unit;
	}
}
