/*
 * Plain stat block for a unit, using floats instead of Attributes. CalculateStats derives max
 * health and the damage range from level and growth values and zeroes everything else, and the Add
 * methods then stack flat or percentage bonuses on top. Because CalculateStats overwrites these
 * values, bonuses must be applied after it.
 */
using UnityEngine;

[System.Serializable]
public class UnitStat
{
    [HideInInspector]
    public string name;
    public int level;
    public float baseHp;
    public float growthHp;
    [HideInInspector]
    public float maxHp;
    [HideInInspector]
    public float currentHp;
    [HideInInspector]
    public float hpRegen;

    public float growthMinDamage;
    public float growthMaxDamage;
    [HideInInspector]
    public float minDamage;
    [HideInInspector]
    public float maxDamage;

    [HideInInspector]
    public float critChance;
    [HideInInspector]
    public float critDamage;
    [HideInInspector]
    public float evasion;

    // Not use in Dungeon, used in Fortress or Team Arena
    [HideInInspector]
    public int attackRange = 1;
    [HideInInspector]
    public int moveRange = 1;
    [HideInInspector]
    public float moveTime = 0.12f;

    public UnitStat()
    {

    }

    public void CalculateStats()
    {
        // Health includes a base: level 10, baseHp 100 and growthHp 20 give 300. Damage has no
        // base: level 10 with growth 4 gives 40.
        maxHp = baseHp + level * growthHp;
        currentHp = maxHp;
        hpRegen = 0;

        minDamage = level * growthMinDamage;
        maxDamage = level * growthMaxDamage;

        critChance = 0f;
        critDamage = 0f;
        evasion = 0f;

    }

    public void AddDamage(float minDamage, float maxDamage)
    {
        this.minDamage += minDamage;
        this.maxDamage += maxDamage;
    }

    public void AddDamagePercentage(float percentage)
    {
        // Each percentage is taken from the value at that moment, so 20% on 50 gives 60, and two
        // calls compound.
        this.minDamage += (percentage / 100f) * minDamage;
        this.maxDamage += (percentage / 100f) * maxDamage;
    }

    public void AddHp(float hp)
    {
        this.maxHp += hp;
    }

    public void AddHpPercentage(float percentage)
    {
        // Raises max health only; currentHp keeps its value.
        this.maxHp += (percentage / 100f) * maxHp;
    }

    public void AddHpRegen(float hpRegen)
    {
        this.hpRegen += hpRegen;
    }

    public void AddHpRegenPercentage(float percentage)
    {
        hpRegen += (percentage / 100f) * hpRegen;
    }

    public int GetRandomDamage()
    {
        // The float overload of Random.Range includes both bounds, and the cast truncates, so a
        // range of 10–15 yields 10 to 14, with 15 only when the roll is exactly 15.
        return (int)UnityEngine.Random.Range(minDamage, maxDamage);
    }

    public void Log()
    {
        Debug.Log("******************************************************");
        Debug.Log("Name: " + name);
        Debug.Log("Level: " + level);
        Debug.Log("Hp: " + maxHp);
        Debug.Log("Damage: " + minDamage + " ~ " + maxDamage);
        Debug.Log("Crit. : " + critChance);
        Debug.Log("Crit. Damage: " + critDamage);
        Debug.Log("Evasion: " + evasion);
        Debug.Log("******************************************************");
    }
}
