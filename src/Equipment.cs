/*
 * One weapon or ring. The database holds a template per key; ApplyBonusStats turns a copy of it
 * into a saved item by taking that item's name, rank, enchanted and legendary bonuses and upgrade
 * level. Base stats come from EquipmentStatGenerator, the bonus lists are turned into Stats here,
 * and prices follow GameContants.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class Equipment
{
	public string equipmentKey;
	public string equipmentName;
	/// <summary>
	/// Weapons: the 0-based chest index (tier 1 is rank 0). Rings: the universe they came from.
	/// </summary>
	public int equipmentRank;
	public Sprite equipmentSprite;
	public string equipmentType;
	public string equipmentSubType;

	private int upgradeLevel;
	private List<SavedInventory.SavedStatBonus> enchantedBonuses = new List<SavedInventory.SavedStatBonus>();
	private List<SavedInventory.SavedStatBonus> legendaryBonuses = new List<SavedInventory.SavedStatBonus>();

	public Equipment Clone()
	{
		Equipment copy = (Equipment)MemberwiseClone();
		copy.enchantedBonuses = new List<SavedInventory.SavedStatBonus>(enchantedBonuses);
		copy.legendaryBonuses = new List<SavedInventory.SavedStatBonus>(legendaryBonuses);
		return copy;
	}

	/// <summary>
	/// A saved item without a name (bought in the shop) keeps the template's name.
	/// </summary>
	public void ApplyBonusStats(SavedInventory.SavedEquipment savedEquipment)
	{
		if (!string.IsNullOrEmpty(savedEquipment.equipmentName))
		{
			equipmentName = savedEquipment.equipmentName;
		}
		equipmentRank = savedEquipment.equipmentRank;
		upgradeLevel = savedEquipment.upgradeLevel;
		enchantedBonuses = new List<SavedInventory.SavedStatBonus>(savedEquipment.enchantedStatBonuses ?? new List<SavedInventory.SavedStatBonus>());
		legendaryBonuses = new List<SavedInventory.SavedStatBonus>(savedEquipment.legendaryStatBonuses ?? new List<SavedInventory.SavedStatBonus>());
	}

	/// <summary>
	/// Base stats, upgrade bonus and both bonus lists together: what the item gives its wearer.
	/// </summary>
	public Stats GetAllStats()
	{
		Stats stats = GetNormalStats();
		stats.Add(GetNormalStatsWithUpgradeBonus());
		stats.Add(GetEnchantedBonusList());
		stats.Add(GetLegendaryBonusList());
		return stats;
	}

	public Stats GetNormalStats()
	{
		return EquipmentStatGenerator.GetStatForEquipment(this, IsLegendary());
	}

	/// <summary>
	/// The attack the upgrades add on top of the base stats (shown as "(+N)"): each level adds
	/// BONUS_ATTACK_DAMAGE_PER_UPGRADE percent of the base attack.
	/// </summary>
	public Stats GetNormalStatsWithUpgradeBonus()
	{
		Stats normalStats = GetNormalStats();
		Stats bonus = Stats.CreateBasedStats();
		float ratio = upgradeLevel * GameContants.Values.BONUS_ATTACK_DAMAGE_PER_UPGRADE / 100f;
		float minAttack = normalStats.minAttack.Max * ratio;
		float maxAttack = normalStats.maxAttack.Max * ratio;
		bonus.minAttack.Set(minAttack, minAttack);
		bonus.maxAttack.Set(maxAttack, maxAttack);
		return bonus;
	}

	public Stats GetEnchantedBonusList()
	{
		return GetStatsFromBonuses(enchantedBonuses);
	}

	public Stats GetLegendaryBonusList()
	{
		return GetStatsFromBonuses(legendaryBonuses);
	}

	/// <summary>
	/// The tier players see: a weapon's rank + 1 (as the chest panel counts), a ring's universe.
	/// </summary>
	public int GetEquipmentRank()
	{
		return IsRing() ? equipmentRank : equipmentRank + 1;
	}

	public int GetEquipmentUpgradeLevel()
	{
		return upgradeLevel;
	}

	/// <summary>
	/// Legendary items follow GameContants.GetLegendaryEquipmentPrice, the others GetEquipmentPrice.
	/// </summary>
	public long GetPrice()
	{
		if (IsLegendary())
		{
			return GameContants.GetLegendaryEquipmentPrice(equipmentRank);
		}
		return GameContants.GetEquipmentPrice(equipmentRank, equipmentSubType);
	}

	/// <summary>
	/// Sold back for half its price.
	/// </summary>
	public int GetSellPrice()
	{
		return (int)(GetPrice() / 2);
	}

	public bool IsRing()
	{
		return GameContants.EquipmentSubType.Ring.Value.Equals(equipmentSubType);
	}

	public bool IsEnchanted()
	{
		return enchantedBonuses.Count > 0;
	}

	public bool IsLegendary()
	{
		return legendaryBonuses.Count > 0;
	}

	/// <summary>
	/// Sums the saved bonuses into Stats; AttackDamage raises both ends of the attack range.
	/// </summary>
	private static Stats GetStatsFromBonuses(List<SavedInventory.SavedStatBonus> bonuses)
	{
		Stats stats = Stats.CreateBasedStats();
		foreach (SavedInventory.SavedStatBonus bonus in bonuses)
		{
			float value;
			if (!float.TryParse(bonus.value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				continue;
			}
			Stats single = Stats.CreateBasedStats();
			if (bonus.key.Equals(GameContants.EquipmentBonus.AttackDamage.Value))
			{
				single.minAttack.Set(value, value);
				single.maxAttack.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.MaxHealth.Value))
			{
				single.health.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.HealthRegen.Value))
			{
				single.healthRegenPercentage.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.CriticalChance.Value))
			{
				single.criticalChance.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.CriticalDamage.Value))
			{
				single.criticalDamage.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.LifeSteal.Value))
			{
				single.lifeSteal.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.Evasion.Value))
			{
				single.evasionChance.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.DamageReduction.Value))
			{
				single.damageReduction.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.BonusGold.Value))
			{
				single.goldBonus.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.GameSpeed.Value))
			{
				single.gameSpeedBonus.Set(value, value);
			}
			if (bonus.key.Equals(GameContants.EquipmentBonus.ExpMultiplierBonus.Value))
			{
				single.expMultiplierBonus.Set(value, value);
			}
			stats.Add(single);
		}
		return stats;
	}
}
