/*
 * Implements a Thief hero whose skill levels, read from its HeroData, index serialized lists of
 * bonuses. ApplyStatFromSkill folds Accurate evasion and Backstab critical chance and damage into
 * currentStats as flat values. The double strike, heal and sinister slash getters compute their
 * numbers on request, the percentage ones from current attack or max health, rounded up. Each
 * getter returns 0 for a negative skill level.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Grids;

public class Thief : Hero
{
    public PassiveThiefAvoid passiveThiefAvoid;
    public PassiveThiefBonusEvasion passiveThiefBonusEvasion;
    
    [SerializeField] private List<float> percentageDoubleStrikeDamage;
    [SerializeField] private List<float> evasionBonuses;
    [SerializeField] private List<float> criticalBonuses;
    [SerializeField] private List<float> criticalDamageBonuses;
    [SerializeField] private List<float> doubleStrikeDamageBonuses;
    [SerializeField] private List<int> sinisterSlashChanceBonus;
    [SerializeField] private List<float> healBonuses;

    /// <summary>
    /// Set to 40 in Init; GetFinalSinisterSlashChanceBonus adds the DarkAccuracy entry to it.
    /// </summary>
    private int baseSinisterSlashChance;

    public override void Init(int level, Stats additionalStats)
    {
        heroClass = GameContants.HeroClass.Thief.Value;       
        // Assigned before base.Init so the value is in place for anything base.Init calls.
        baseSinisterSlashChance = 40;
        base.Init(level, additionalStats);
    }

    /// <summary>
    /// Like Wizard, this does not call base.ApplyStatFromSkill, which is empty in Hero.
    /// </summary>
    protected override void ApplyStatFromSkill()
    {
        HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();
        
        int skillLevel = heroData.GetSkillLevel(Skills.Thief.Accurate);
        float evasionChance = GetEvasionBonus(skillLevel);
        statsFromSkill.evasionChance.Set(evasionChance, evasionChance);
        
        // Backstab's level selects both the critical chance and the critical damage entries.
        skillLevel = heroData.GetSkillLevel(Skills.Thief.Backstab);
        float critChance = GetCriticalBonus(skillLevel);
        float critDamage = GetCriticalDamageBonus(skillLevel);
        statsFromSkill.criticalChance.Set(critChance, critChance);
        statsFromSkill.criticalDamage.Set(critDamage, critDamage);
        
        // The evasion and critical values are added exactly as the lists give them, not scaled by
        // any current stat.
        currentStats.Add(statsFromSkill);
    }

    public float GetMinDoubleStrikeDamage(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        // Example: a minAttack max of 12 at 150 percent gives 18; the max variant does the same on
        // maxAttack.
        float minDoubleStrikeDamage = currentStats.minAttack.Max * percentageDoubleStrikeDamage[skillLevel] / 100;
        return Mathf.Ceil(minDoubleStrikeDamage);
    }

    public float GetMaxDoubleStrikeDamage(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        float maxDoubleStrikeDamage = currentStats.maxAttack.Max * percentageDoubleStrikeDamage[skillLevel] / 100;
        return Mathf.Ceil(maxDoubleStrikeDamage);
    }

    public float GetEvasionBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        return evasionBonuses[skillLevel];
    }

    public float GetCriticalBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        return criticalBonuses[skillLevel];
    }

    public float GetCriticalDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        return criticalDamageBonuses[skillLevel];
    }

    public float GetDoubleStrikeDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        return doubleStrikeDamageBonuses[skillLevel];
    }

    public float GetMinDoubleStrikeDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float doubleStrikeDamgeBonus = 
            (currentStats.minAttack.Max * doubleStrikeDamageBonuses[skillLevel]) / 100;
        return Mathf.Ceil(doubleStrikeDamgeBonus);
    }

    public float GetMaxDoubleStrikeDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        // This has the same scaling as double strike damage but reads doubleStrikeDamageBonuses:
        // 25 maxAttack at 10 percent is 2.5, rounded up to 3.
        float doubleStrikeDamgeBonus = 
            (currentStats.maxAttack.Max * doubleStrikeDamageBonuses[skillLevel]) / 100;
        return Mathf.Ceil(doubleStrikeDamgeBonus);
    }

    public float GetHealBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        // A percentage of current max health, rounded up: 90 health at 5 percent is 4.5, returned
        // as 5.
        float healBonus = (currentStats.health.Max * healBonuses[skillLevel]) / 100;
        return Mathf.Ceil(healBonus);
    }

    public int GetBaseSinisterSlashChanceBonus()
    {
        return baseSinisterSlashChance;
    }

    public int GetSinisterSlashChanceBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        // Unlike the float lists, this table holds whole-number chance points.
        return  sinisterSlashChanceBonus[skillLevel];
    }

    public int GetFinalSinisterSlashChanceBonus()
    {
        // Example: with a base of 40 and a DarkAccuracy entry of 15, the final chance is 55; with
        // a negative level it stays 40.
        return GetBaseSinisterSlashChanceBonus() + GetSinisterSlashChanceBonus();
    }

    public int GetSinisterSlashChanceBonus()
    {
        // Reads the current DarkAccuracy level from HeroData on each call.
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Thief.DarkAccuracy);
        return GetSinisterSlashChanceBonus(skillLevel);
    }

    public override void ApplyBonusStatsToPartyMember(List<Hero> heroes)
    {
    }
}
