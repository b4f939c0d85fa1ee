/*
 * A dungeon theme, one per two tens of floors (GameDataManager.GetDungeonCurrentDungeonPreset):
 * the monsters met there, of which a floor draws its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonPreset : MonoBehaviour
{
	public List<Monster> monsterPrefabs = new List<Monster>();

	public Monster GetRandomMonster()
	{
		return monsterPrefabs[Random.Range(0, monsterPrefabs.Count)];
	}
}
