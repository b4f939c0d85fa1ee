/*
 * Turns an equipment item into a Stats bundle chosen by its subtype, and for rings by its key. The
 * entry point raises the rank by 10 for legendary items or by 1 otherwise, then hands it to a
 * per-type builder. Attack and health builders scale a fixed base by a factor built from the rank
 * and the saved game's current universe, while most ring bonuses are flat sums of the rank. Every
 * builder starts from Stats.CreateBasedStats and sets only its own fields.
 */
using System;
using UnityEngine;

public class EquipmentStatGenerator
{
    /// <summary>
    /// Subtypes are tested one by one without else, so a subtype that matches none returns the
    /// untouched base stats, and a null subtype throws at the first Equals call. Example: a rank 3
    /// sword reaches GetSwordStats with rank 4, or with rank 13 if it is legendary.
    /// </summary>
    public static Stats GetStatForEquipment(Equipment equipment, bool isLegendary)
    {
        string equipmentSubtype = equipment.equipmentSubType;
        int equipmentRank = equipment.equipmentRank;
        // The bonus is applied before any builder sees the rank. Builders therefore get the raised
        // value, and the flat ring formulas also grow by 10 for legendary items.
        equipmentRank += ((isLegendary) ? 10 : 1);
        Stats stat = Stats.CreateBasedStats();

        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Sword.Value))
        {
            stat = GetSwordStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Dagger.Value))
        {
            stat = GetDaggerStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Staff.Value))
        {
            stat = GetStaffStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Bow.Value))
        {
            stat = GetBowStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Axe.Value))
        {
            stat = GetAxeStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Mace.Value))
        {
            stat = GetMaceStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Spear.Value))
        {
            stat = GetSpearStats(equipmentRank, isLegendary);
        }
        if (equipmentSubtype.Equals(GameContants.EquipmentSubType.Ring.Value))
        {
            stat = GetRingStats(equipment, equipmentRank, isLegendary);
        }
        return stat;
    }

    /// <summary>
    /// Computes rank raised to a band exponent, times currentUniverse raised to 0.95, plus 20% when
    /// legendary. It reads the saved game on every call, and each weapon builder calls it twice.
    /// When currentUniverse is 0, the second factor is 0, so every scaled stat comes out 0.
    /// </summary>
    private static float GetMultiplyRatio(int rank, bool isLegendary)
    {
        int currentUniverse = GameDataManager.Instance.GetNewSavedGame().currentUniverse;

        float convertRatio = 1.45f;

        if (rank >= 5 && rank < 7)
        {
            convertRatio = 1.50f;
        }
        if (rank >= 7 && rank < 10)
        {
            convertRatio = 1.525f;
        }
        if (rank >= 10 && rank < 13)
        {
            convertRatio = 1.50f;
        }
        if (rank >= 13 && rank < 16)
        {
            convertRatio = 1.575f;
        }
        if (rank >= 16)
        {
            convertRatio = 1.60f;
        }

        // Example: rank 2 in universe 1 matches no band and keeps 1.45.
        // Then 2^1.45 is about 2.73 and 1^0.95 is 1, so the ratio is about 2.73, or about 3.28
        // when legendary.
        float multiplyRatio = (float)(Math.Pow(rank, convertRatio) * Math.Pow(currentUniverse, 0.95f));

        if(isLegendary)
        {
            multiplyRatio += multiplyRatio * 0.2f;
        }

        return multiplyRatio;
    }

    private static float GetHealth(int rank, bool isLegendary)
    {
        return 8f * GetMultiplyRatio(rank, isLegendary);
    }

    /// <summary>
    /// Multiplies fixed min and max bases by the rank ratio and passes each result as both
    /// arguments of Set. Example: at ratio 3.03 a sword gets about 49.7 min and 57.0 max attack.
    /// </summary>
    private static Stats GetSwordStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 16.4f  * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 18.8f  * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    /// <summary>
    /// Follows the sword pattern with a wider gap between its bases. At ratio 3.03 a dagger spans
    /// about 55.8 to 99.4.
    /// </summary>
    private static Stats GetDaggerStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 18.4f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 32.8f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    private static Stats GetStaffStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 16.2f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 22.6f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    private static Stats GetBowStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 16.8f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 22.2f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    private static Stats GetMaceStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 28.4f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 34.8f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    private static Stats GetAxeStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 24.8f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 30.4f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    private static Stats GetSpearStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 30.6f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 36.8f * GetMultiplyRatio(rank, isLegendary);
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    /// <summary>
    /// Picks a ring builder by equipmentKey rather than by subtype, and the rank passed in already
    /// carries the legendary bonus. An unmatched key leaves the base stats, and a null key throws
    /// at the first Equals call.
    /// </summary>
    private static Stats GetRingStats(Equipment equipment, int rank, bool isLegendary)
    {
        string equipmentKey = equipment.equipmentKey;
        Stats stats = Stats.CreateBasedStats();

        if (equipmentKey.Equals(GameContants.RingKey.RingDmg.Value))
        {
            stats = GetRingDmgStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingLifeSteal.Value))
        {
            stats = GetRingLifeSteal(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingCrit.Value))
        {
            stats = GetRingCritStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingHp.Value))
        {
            stats = GetRingHpStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingEvasion.Value))
        {
            stats = GetRingEvasionStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingDamageReduction.Value))
        {
            stats = GetRingDamageReductionStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingGold.Value))
        {
            stats = GetRingGoldStats(rank, isLegendary);
        }
        if (equipmentKey.Equals(GameContants.RingKey.RingExpMultiplier.Value))
        {
            stats = GetRingExpMultiplier(rank, isLegendary);
        }

        return stats;
    }

    private static Stats GetRingDmgStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        float minAttack = 28.25f * GetMultiplyRatio(rank, isLegendary);
        float maxAttack = 32.65f * GetMultiplyRatio(rank, isLegendary);
        // Writes the computed range to the Unity console on every call.
        Debug.Log(string.Format("{0}~{1}", minAttack, maxAttack));
        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);
        return stats;
    }

    /// <summary>
    /// These flat formulas ignore isLegendary and the universe, so the legendary effect arrives
    /// only through the raised rank. Example: rank 4 gives 19 crit chance and 45 crit damage.
    /// </summary>
    private static Stats GetRingCritStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        int critChance = 15 + rank;
        int critDamage = 25 + (5 * rank);
        stats.criticalChance.Set(critChance, critChance);
        stats.criticalDamage.Set(critDamage, critDamage);
        return stats;
    }

    private static Stats GetRingLifeSteal(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        // Rank 4 gives 6.
        int lifeStealChance = 2 + rank;
        stats.lifeSteal.Set(lifeStealChance, lifeStealChance);
        return stats;
    }

    private static Stats GetRingHpStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        // Only health is scaled by the ratio, and regeneration simply equals the rank. At rank 4
        // in universe 1 this gives about 746 health and 4 regeneration.
        float health = 100 * GetMultiplyRatio(rank, isLegendary);
        float hpRegen = rank;
        stats.health.Set(health, health);
        stats.healthRegenPercentage.Set(hpRegen, hpRegen);
        return stats;
    }

    private static Stats GetRingEvasionStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        // The damage reduction ring below uses the same 15 plus rank.
        int evaChance = 15 + rank;
        stats.evasionChance.Set(evaChance, evaChance);
        return stats;
    }

    private static Stats GetRingDamageReductionStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        int damageReduction = 15 + rank;
        stats.damageReduction.Set(damageReduction, damageReduction);
        return stats;
    }

    private static Stats GetRingGoldStats(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        // Rank 4 gives a gold bonus of 60, and the experience ring below uses the same 15 per
        // rank.
        int goldBonus = 15 * rank;
        stats.goldBonus.Set(goldBonus, goldBonus);
        return stats;
    }

    private static Stats GetRingExpMultiplier(int rank, bool isLegendary)
    {
        Stats stats = Stats.CreateBasedStats();
        int expBonus = 15 * rank;
        stats.expMultiplierBonus.Set(expBonus, expBonus);
        return stats;
    }
}
