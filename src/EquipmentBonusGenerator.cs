/*
 * Rolls the bonuses of chest items onto a SavedEquipment. An item gets 1 to 3 different keys from
 * GameContants.GetEquipmentBonuses. Percent bonuses roll in a fixed range per key. Flat bonuses
 * (attack and health, shown without %) roll 5-15 percent of what the game's own curves give at the
 * item's rank: a sword's max attack and a health ring's health from EquipmentStatGenerator, for a
 * legendary item at legendary strength. Legendary bonuses are worth twice an enchanted one.
 */
using System.Collections.Generic;
using System.Linq;

public static class EquipmentBonusGenerator
{
	private static readonly int MIN_BONUS_COUNT = 1;
	private static readonly int MAX_BONUS_COUNT = 3;
	private static readonly int MIN_FLAT_BONUS_PERCENT = 5;
	private static readonly int MAX_FLAT_BONUS_PERCENT = 15;
	private static readonly int LEGENDARY_MULTIPLIER = 2;

	/// <summary>
	/// Inclusive percent ranges of an enchanted bonus, per bonus key.
	/// </summary>
	private static readonly Dictionary<string, int[]> percentBonusRanges = new Dictionary<string, int[]>()
	{
		{ GameContants.EquipmentBonus.CriticalChance.Value, new int[] { 1, 5 } },
		{ GameContants.EquipmentBonus.CriticalDamage.Value, new int[] { 5, 25 } },
		{ GameContants.EquipmentBonus.LifeSteal.Value, new int[] { 1, 5 } },
		{ GameContants.EquipmentBonus.HealthRegen.Value, new int[] { 1, 3 } },
		{ GameContants.EquipmentBonus.Evasion.Value, new int[] { 1, 5 } },
		{ GameContants.EquipmentBonus.DamageReduction.Value, new int[] { 1, 5 } },
		{ GameContants.EquipmentBonus.BonusGold.Value, new int[] { 5, 25 } },
		{ GameContants.EquipmentBonus.ExpMultiplierBonus.Value, new int[] { 5, 25 } },
	};

	/// <summary>
	/// Replaces the enchanted bonuses.
	/// </summary>
	public static SavedInventory.SavedEquipment GenerateEnchantedBonus(SavedInventory.SavedEquipment savedEquipment)
	{
		savedEquipment.enchantedStatBonuses = RollBonuses(savedEquipment, false, 1);
		return savedEquipment;
	}

	/// <summary>
	/// Replaces both lists, so a reroll gives a legendary item all new bonuses.
	/// </summary>
	public static SavedInventory.SavedEquipment GenerateLegendaryBonus(SavedInventory.SavedEquipment savedEquipment)
	{
		savedEquipment.enchantedStatBonuses = RollBonuses(savedEquipment, true, 1);
		savedEquipment.legendaryStatBonuses = RollBonuses(savedEquipment, true, LEGENDARY_MULTIPLIER);
		return savedEquipment;
	}

	/// <summary>
	/// isLegendary: the item's strength the flat bonuses follow; multiplier: 2 for legendary bonuses.
	/// </summary>
	private static List<SavedInventory.SavedStatBonus> RollBonuses(SavedInventory.SavedEquipment savedEquipment, bool isLegendary, int multiplier)
	{
		int count = UnityEngine.Random.Range(MIN_BONUS_COUNT, MAX_BONUS_COUNT + 1);
		List<string> keys = GameContants.GetEquipmentBonuses()
			.OrderBy(x => UnityEngine.Random.value)
			.Take(count)
			.ToList();

		List<SavedInventory.SavedStatBonus> bonuses = new List<SavedInventory.SavedStatBonus>();
		foreach (string key in keys)
		{
			long value = RollValue(key, savedEquipment.equipmentRank, isLegendary) * multiplier;
			bonuses.Add(new SavedInventory.SavedStatBonus(key, value.ToString()));
		}
		return bonuses;
	}

	private static long RollValue(string key, int rank, bool isLegendary)
	{
		int[] range;
		if (percentBonusRanges.TryGetValue(key, out range))
		{
			return UnityEngine.Random.Range(range[0], range[1] + 1);
		}

		float reference = 0;
		if (key.Equals(GameContants.EquipmentBonus.AttackDamage.Value))
		{
			reference = GetReferenceStats(GameContants.EquipmentSubType.Sword.Value, string.Empty, rank, isLegendary).maxAttack.Max;
		}
		if (key.Equals(GameContants.EquipmentBonus.MaxHealth.Value))
		{
			reference = GetReferenceStats(GameContants.EquipmentSubType.Ring.Value, GameContants.RingKey.RingHp.Value, rank, isLegendary).health.Max;
		}
		int share = UnityEngine.Random.Range(MIN_FLAT_BONUS_PERCENT, MAX_FLAT_BONUS_PERCENT + 1);
		// At least 1, so a bonus never shows as 0.
		return System.Math.Max(1, (long)System.Math.Ceiling(reference * share / 100f));
	}

	private static Stats GetReferenceStats(string subType, string key, int rank, bool isLegendary)
	{
		Equipment reference = new Equipment();
		reference.equipmentSubType = subType;
		reference.equipmentKey = key;
		reference.equipmentRank = rank;
		return EquipmentStatGenerator.GetStatForEquipment(reference, isLegendary);
	}
}
