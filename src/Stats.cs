/*
 * Holds one unit's numbers as Attribute values and rolls combat results from them: a random attack
 * between the min and max attack, crit checks, crit multipliers, missing health and regeneration.
 * Stats objects are merged with Add, copied with Set, and written to or read from a
 * space-separated text line, where Serialize and Deserialize must agree on order. The plain growth
 * floats feed GetCalculatedStats only and the base floats are not read; every other method reads
 * the Attribute fields. A unit keeps one Stats as its live state and adds others into it.
 */
using System;
using UnityEngine;
using Rog;
using Rog.Framework;
using Attribute = Rog.Attribute;

[System.Serializable]
public class Stats
{
    /// <summary>
    /// Range and source as stated here are not enforced by this class; nothing below reads level.
    /// </summary>
    public int level;// level:1~30, get from stats file if Hero Class
    public float baseHealth;
    public float growthHealth;
    public float baseMinAttack;
    public float growthMinAttack;
    public float baseMaxAttack;
    public float growthMaxAttack;

    // Not use in Dungeon, used in Fortress or Team Arena
    [HideInInspector]
    public int attackRange = 1;
    [HideInInspector]
    public int moveRange = 1;
    [HideInInspector]
    public float moveTime = 0.12f;

    // stat from formulor
    [Tooltip("Health of an Actor. Once it reaches its minimum value, the Actor will die.")]
    public Attribute health = new Attribute();
    public Attribute healthRegenPercentage = new Attribute();
    public Attribute damageReduction = new Attribute();
    [Tooltip("Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.")]
    public Attribute minAttack = new Attribute();
    public Attribute maxAttack = new Attribute();
    [Tooltip("Change to dodge an incoming attack. Should range from 0% to 100%.")]
    public Attribute evasionChance = new Attribute();
    [Tooltip("Chance to land a critical when attacking. Should range from 0% to 100%.")]
    public Attribute criticalChance = new Attribute();
    public Attribute lifeSteal = new Attribute();
    [Tooltip("How much damage is increased by when a critical hit is landed. A value of 1 means 1% more damage.")]
    public Attribute criticalDamage = new Attribute();
    public Attribute goldBonus = new Attribute();
    public Attribute gameSpeedBonus = new Attribute();
    public Attribute expMultiplierBonus = new Attribute();

    public Stats()
    {

    }

    /// <summary>
    /// Starting point for a unit's live stats: evasion and damage reduction get a max limit of 50,
    /// and all other attributes keep their defaults until bonuses are added.
    /// </summary>
    public static Stats CreateBasedStats()
    {
        Stats newStats = new Stats();
        newStats.evasionChance.SetMaxLimit(50f);
        newStats.damageReduction.SetMaxLimit(50f);
        return newStats;
    }

    /// <summary>
    /// Copies eleven attributes one by one with Attribute.Set; expMultiplierBonus is not among
    /// them.
    /// </summary>
    public void Set(Stats setStats)
    {
        health.Set(setStats.health);
        healthRegenPercentage.Set(setStats.healthRegenPercentage);
        damageReduction.Set(setStats.damageReduction);
        minAttack.Set(setStats.minAttack);
        maxAttack.Set(setStats.maxAttack);
        evasionChance.Set(setStats.evasionChance);
        criticalChance.Set(setStats.criticalChance);
        criticalDamage.Set(setStats.criticalDamage);
        lifeSteal.Set(setStats.lifeSteal);
        goldBonus.Set(setStats.goldBonus);
        gameSpeedBonus.Set(setStats.gameSpeedBonus);
    }

    /// <summary>
    /// Accumulates every attribute of the argument through Attribute's + operator, so calling it
    /// twice with the same Stats adds the bonus twice.
    /// </summary>
    public void Add(Stats stats)
    {
        health += stats.health;
        healthRegenPercentage += stats.healthRegenPercentage;
        damageReduction += stats.damageReduction;
        minAttack += stats.minAttack;
        maxAttack += stats.maxAttack;
        evasionChance += stats.evasionChance;
        criticalChance += stats.criticalChance;
        criticalDamage += stats.criticalDamage;
        lifeSteal += stats.lifeSteal;
        goldBonus += stats.goldBonus;
        gameSpeedBonus += stats.gameSpeedBonus;
        expMultiplierBonus += stats.expMultiplierBonus;
    }

    /// <summary>
    /// Appends nine attributes in a fixed order followed by " | "; healthRegenPercentage, lifeSteal
    /// and expMultiplierBonus are not written.
    /// </summary>
    public string Serialize(LoadStyle loadStyle)
    {
        string result = string.Empty;
        result += health.Serialize(loadStyle);
        result += damageReduction.Serialize(loadStyle);
        result += minAttack.Serialize(loadStyle);
        result += maxAttack.Serialize(loadStyle);
        result += evasionChance.Serialize(loadStyle);
        result += criticalChance.Serialize(loadStyle);
        result += criticalDamage.Serialize(loadStyle);
        result += goldBonus.Serialize(loadStyle);
        result += gameSpeedBonus.Serialize(loadStyle);

        result += " | ";
        return result;
    }

    public void Deserialize(LoadStyle loadStyle, string fileLine)
    {
        // Each attribute takes exactly three consecutive space-separated words, read in the same
        // order Serialize writes them; C# evaluates the index++ operands left to right, so words
        // 0–2 go to health, 3–5 to damageReduction, and so on. Fewer than 27 words throws
        // IndexOutOfRangeException.
        String[] words = fileLine.Split(' ');
        int index = 0;
        health.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        damageReduction.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        minAttack.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        maxAttack.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        evasionChance.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        criticalChance.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        criticalDamage.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        goldBonus.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
        gameSpeedBonus.Deserialize(loadStyle, words[index++] + " " + words[index++] + " " + words[index++]);
    }    

    // Fortress 관련
    public Stats GetCalculatedStats(int multiplyValue, int level)
    {
        float intlevel = level;

        Stats newStats = new Stats();
        // Growth times (multiplyValue + level); for example growthMinAttack 5, multiplyValue 2 and
        // level 10 give 5*2 + 5*10 = 60. The base fields play no part.
        float calculatedMinAttack = growthMinAttack * multiplyValue + growthMinAttack * intlevel;
        newStats.minAttack.Set(calculatedMinAttack, calculatedMinAttack);

        float calculatedMaxAttack = growthMaxAttack * multiplyValue + growthMaxAttack * intlevel;
        newStats.maxAttack.Set(calculatedMaxAttack, calculatedMaxAttack);

        float calculatedHealth = growthHealth * multiplyValue + growthHealth * intlevel;
        newStats.health.Set(calculatedHealth, calculatedHealth);

        return newStats;
    }

    // misc
    public DamageValue GetBasicDamage()
    {
        return new DamageValue(GetRandomAttack(), criticalChance.Max, criticalDamage.Max);
    }

    public DamageValue GetBasicDamage(float bonusDamage)
    {
        // bonusDamage acts as a multiplier: 1.5 on a roll of 40 gives 60, and the long cast drops
        // any fraction.
        return new DamageValue((long)(GetRandomAttack() * bonusDamage), criticalChance.Max, criticalDamage.Max);
    }

    public int GetRandomAttack()
    {
        // Both bounds are rounded up to whole numbers before rolling.
        int min = (int)Math.Ceiling(minAttack.Max);
        int max = (int)Math.Ceiling(maxAttack.Max);
        // The int overload of Random.Range excludes its upper bound, so min 10 and max 15 give
        // 10–14; equal bounds return that value.
        int returnDamage = UnityEngine.Random.Range(min, max);
        return returnDamage;
    }

    public bool CanCrit()
    {
        // Range(0, 100) rolls 0–99 and the check is inclusive of criticalChance.Max.
        return UnityEngine.Random.Range(0, 100) <= criticalChance.Max;
    }

    public int GetFinalDamageAfterCrit(int damage)
    {
        // A crit adds criticalDamage percent of the damage: 50 turns 100 into 150, 150 turns it
        // into 250, and 0 leaves it unchanged.
        damage += (int)(damage * criticalDamage.Max / 100f);
        return damage;
    }

    public float GetMissingHealth()
    {
        return health.Max - health.Current;
    }

    public void ResetHp()
    {
        health.Set(health.Max, health.Max);
    }

    public float GetTotalHealthRegen()
    {
        // Regeneration is a percentage of max health, rounded up: max 200 at 3% gives 6, and max
        // 50 at 3% gives 1.5, which rounds to 2.
        return (float)Math.Ceiling(health.Max * healthRegenPercentage.Max / 100f);
    }

    public void Log()
    {
        UnityEngine.Debug.Log("dmg: " + minAttack.Max + "~" + maxAttack.Max + ", percentage: " + minAttack.Percentage + "~" + maxAttack.Percentage);
        UnityEngine.Debug.Log("life steal: " + lifeSteal.Max);
        UnityEngine.Debug.Log("hp: " + health.Max + ", percentage: " + health.Percentage);
        UnityEngine.Debug.Log("hp regen: " + healthRegenPercentage.Max);
        UnityEngine.Debug.Log("crit: " + criticalChance.Max);
        UnityEngine.Debug.Log("crit dmg: " + criticalDamage.Max);
        UnityEngine.Debug.Log("dmg reduction: " + damageReduction.Max);
        UnityEngine.Debug.Log("gold: " + goldBonus.Max);
        UnityEngine.Debug.Log("game speed: " + gameSpeedBonus.Max);
    }

    public void LogDamage()
    {
        UnityEngine.Debug.Log("dmg: " + minAttack.Max + "~" + maxAttack.Max + ", percentage: " + minAttack.Percentage + "~" + maxAttack.Percentage);
        UnityEngine.Debug.Log("life steal: " + lifeSteal.Max);
    }

    public void LogCrit()
    {
        UnityEngine.Debug.Log("crit: " + criticalChance.Max);
        UnityEngine.Debug.Log("crit dmg: " + criticalDamage.Max);
    }
}
