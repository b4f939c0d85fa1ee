/*
 * Every equipment template of the game, read by Init from Resources/equipment.json: per weapon
 * subtype the normal items by rank and the legendary items by rarity, the rings of
 * GameContants.RingKey, and the word lists of the name generator. Lookups hand out copies, so a
 * caller can personalise what it gets with ApplyBonusStats. The copies built for saved items are
 * kept in an inventory cache that the inventory panels empty with ClearInventory when they close.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class EquipmentDatabase : MonoBehaviour
{
	public static readonly string EQUIPMENT_RESOURCE = "equipment";

	private Dictionary<string, EquipmentList> equipmentLists;
	private Dictionary<string, Equipment> templates;
	private EquipmentNameGenerator equipmentNameGenerator;
	private Dictionary<SavedInventory.SavedEquipment, Equipment> inventory = new Dictionary<SavedInventory.SavedEquipment, Equipment>();

	/// <summary>
	/// A missing resource leaves the asset null and throws, as HeroName.Create does.
	/// </summary>
	public void Init()
	{
		TextAsset txtAsset = Resources.Load(EQUIPMENT_RESOURCE) as TextAsset;
		EquipmentContent content = JsonConvert.DeserializeObject<EquipmentContent>(txtAsset.text);

		equipmentLists = new Dictionary<string, EquipmentList>();
		templates = new Dictionary<string, Equipment>();
		inventory.Clear();

		foreach (WeaponContent weapon in content.weapons)
		{
			EquipmentList list = new EquipmentList(weapon.subType);
			for (int rank = 0; rank != weapon.normal.Count; rank++)
			{
				list.normalEquipments.Add(CreateTemplate(weapon.normal[rank], GameContants.EquipmentType.Weapon.Value, weapon.subType, rank));
			}
			// The outer index is the rarity rank, so the flattened list is ordered by rarity.
			for (int rank = 0; rank != weapon.legendary.Count; rank++)
			{
				foreach (EquipmentEntry entry in weapon.legendary[rank])
				{
					list.legendaryEquipments.Add(CreateTemplate(entry, GameContants.EquipmentType.Weapon.Value, weapon.subType, rank));
				}
			}
			equipmentLists[weapon.subType] = list;
		}

		// Ring ranks are universes; the shop's rings are those of the first universe.
		string ring = GameContants.EquipmentSubType.Ring.Value;
		EquipmentList rings = new EquipmentList(ring);
		foreach (EquipmentEntry entry in content.rings)
		{
			rings.normalEquipments.Add(CreateTemplate(entry, ring, ring, 1));
		}
		equipmentLists[ring] = rings;

		equipmentNameGenerator = content.names;
	}

	/// <summary>
	/// The template of the saved item with that item's bonuses applied; the copy is cached for the
	/// saved item and refreshed on each call.
	/// </summary>
	public Equipment GetEquipment(SavedInventory.SavedEquipment savedEquipment)
	{
		Equipment equipment;
		if (!inventory.TryGetValue(savedEquipment, out equipment))
		{
			equipment = GetEquipment(savedEquipment.equipmentSubType, savedEquipment.equipmentKey);
			if (equipment == null)
			{
				return null;
			}
			inventory[savedEquipment] = equipment;
		}
		equipment.ApplyBonusStats(savedEquipment);
		return equipment;
	}

	/// <summary>
	/// A fresh copy of the template, or null for an unknown key.
	/// </summary>
	public Equipment GetEquipment(string subType, string key)
	{
		Equipment template;
		if (!templates.TryGetValue(GetTemplateId(subType, key), out template))
		{
			Debug.Log(string.Format("GetEquipment: no equipment {0}/{1}", subType, key));
			return null;
		}
		return template.Clone();
	}

	public EquipmentList GetWeaponByType(string subType)
	{
		return equipmentLists[subType];
	}

	public EquipmentNameGenerator GetEquipmentNameGenerator()
	{
		return equipmentNameGenerator;
	}

	/// <summary>
	/// Drops the copies built for saved items while an inventory panel was open.
	/// </summary>
	public void ClearInventory()
	{
		inventory.Clear();
	}

	private Equipment CreateTemplate(EquipmentEntry entry, string type, string subType, int rank)
	{
		Equipment equipment = new Equipment();
		equipment.equipmentKey = entry.key;
		equipment.equipmentName = entry.name;
		equipment.equipmentRank = rank;
		equipment.equipmentType = type;
		equipment.equipmentSubType = subType;
		equipment.equipmentSprite = new Sprite();
		templates[GetTemplateId(subType, entry.key)] = equipment;
		return equipment;
	}

	private static string GetTemplateId(string subType, string key)
	{
		return subType + "/" + key;
	}

	/// <summary>
	/// The shape of equipment.json.
	/// </summary>
	private class EquipmentContent
	{
		public List<WeaponContent> weapons;
		public List<EquipmentEntry> rings;
		public EquipmentNameGenerator names;
	}

	private class WeaponContent
	{
		public string subType;
		public List<EquipmentEntry> normal;
		/// <summary>
		/// One group per rarity rank, most common first.
		/// </summary>
		public List<List<EquipmentEntry>> legendary;
	}

	private class EquipmentEntry
	{
		public string key;
		public string name;
	}
}
