/*
 * Holds a name, a level and growth Stats next to a private current Stats. Every method is empty,
 * so the calculate and add calls change nothing, Log prints nothing, and GetRandomDamage always
 * returns 0.
 */
using UnityEngine;
using System;
using Rog.Framework;

[System.Serializable]
public class UnitStat_New
{
    [HideInInspector]
    public string name;
    public int level;
    public Stats growthStats;
    private Stats currentStats;

    public UnitStat_New()
    {
    }

    public void CalculateStats()
    {
    }

    public void AddDamage(float minDamage, float maxDamage)
    {
    }

    public void AddDamagePercentage(float percentage)
    {
    }

    public void AddHp(float hp)
    {

    }

    public void AddHpPercentage(float percentage)
    {

    }

    public void AddHpRegen(float hpRegen)
    {

    }

    public void AddHpRegenPercentage(float percentage)
    {
    }

    public int GetRandomDamage()
    {
        return 0;
    }



    public void Log()
    {
    }
}
