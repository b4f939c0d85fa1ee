/*
 * Turns an archer's skill levels into stat bonuses and damage numbers by looking up per-level
 * values in serialized lists indexed by skill level. Init sets fixed charge counts and the class,
 * then hands off to Hero.Init. ApplyStatFromSkill folds the evasion bonus (skill 1) and the
 * critical bonuses (skill 2) into currentStats. The distance and silver-arrow getters scale attack
 * by a per-level percentage, round up, and roll a random value between the min and max results.
 * Each getter that takes a skill level returns zero for a negative level before touching a list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Archer : Hero
{
    /// <summary>
    /// Each list is indexed directly by skill level, so it needs an entry for every level in use,
    /// or the getter throws ArgumentOutOfRangeException.
    /// </summary>
    [SerializeField]
    private List<float> percentageDistanceBonus;      //비율로 표시
    [SerializeField]
    private List<float> evasionBonuses;
    [SerializeField]
    private List<float> criticalBonuses;
    [SerializeField]
    private List<float> criticalDamageBonuses;
    [SerializeField]
    private List<float> silverArrowDamageBonus;
    [SerializeField]
    private List<float> silverArrowDamageBonusFromCrit;
    /// <summary>
    /// Divisor applied to current critical damage in GetSilverArrowBonusRatioFromCriticalDamage.
    /// </summary>
    [SerializeField]
    private float critDamageBonusRatio;

    private int chargePerDistance;                      //타겟과 100M당 가지고 있는 차징 구슬 갯수
    private int chargePerCrit;                          //치명타를 일으킨 횟수당 가지고 있는 차징 구슬 갯

    // Use this for initialization
    public override void Init(int level, Stats additionalStats)
    {
        // Fixed counts that do not depend on skill level.
        chargePerDistance = 5;
        chargePerCrit = 10;

        heroClass = GameContants.HeroClass.Archer.Value;
        base.Init(level, additionalStats);
    }

    protected override void ApplyStatFromSkill()
    {
        var heroData = GetHeroData();
        // Bonuses are collected in a fresh Stats and added to currentStats in one step at the end.
        Stats skillStat = Stats.CreateBasedStats();

        int evasionBonnusSkill = heroData.GetSkillLevel(1);
        float evasionBonus = GetEvasionBonus(evasionBonnusSkill);
        skillStat.evasionChance.Set(evasionBonus, evasionBonus);

        int crticalSkill = heroData.GetSkillLevel(2);
        float criticalBonus = GetCriticalBonus(crticalSkill);
        // The same skill 2 level drives both critical chance and critical damage.
        float criticalDamageBonus = GetCriticalDamageBonus(crticalSkill);
        skillStat.criticalChance.Set(criticalBonus, criticalBonus);
        skillStat.criticalDamage.Set(criticalDamageBonus, criticalDamageBonus);

        currentStats.Add(skillStat);
    }

    public int GetChargePerDistance()
    {
        return chargePerDistance;
    }

    public int GetChargePerCrit()
    {
        return chargePerCrit;
    }

    public float GetMinDistanceBonusDamage(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        // Uses minAttack.Current, unlike the silver arrow getters, which use Max. Example: min
        // attack 86 with 20 percent gives 17.2, which rounds up to 18.
        float distanceBonusDamage = currentStats.minAttack.Current * percentageDistanceBonus[skillLevel] / 100f;
        distanceBonusDamage = (float) Math.Ceiling(distanceBonusDamage);

        return distanceBonusDamage;
    }

    public float GetMaxDistanceBonusDamage(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        float distanceBonusDamage = currentStats.maxAttack.Current * percentageDistanceBonus[skillLevel] / 100f;
        distanceBonusDamage = (float)Math.Ceiling(distanceBonusDamage);

        return distanceBonusDamage;
    }

    public float GetDistanceBonusDamage(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float minBonusDamage = GetMinDistanceBonusDamage(skillLevel);
        float maxBonusDamage = GetMaxDistanceBonusDamage(skillLevel);

        // Unity's float Random.Range includes both ends, so either bound can come back.
        return UnityEngine.Random.Range(minBonusDamage, maxBonusDamage);
    }

    public float GetEvasionBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        return evasionBonuses[skillLevel];
    }

    public float GetCriticalBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        return criticalBonuses[skillLevel];
    }

    public float GetCriticalDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        return criticalDamageBonuses[skillLevel];
    }

    public float GetMinSilverArrowDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float damageBonus = currentStats.minAttack.Max * silverArrowDamageBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(damageBonus);
    }

    public float GetMaxSilverArrowDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float damageBonus = currentStats.maxAttack.Max * silverArrowDamageBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(damageBonus);
    }

    //크리티컬 데미지 보너스 가져오기
    public float GetSilverArrowBonusRatioFromCriticalDamage(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;
      
        // Example: a list entry of 30, critical damage Max 150 and a ratio of 50 give 30 * 3 = 90,
        // which becomes 0.9.
        float criticalDamageBonus = silverArrowDamageBonusFromCrit[skillLevel]  * (currentStats.criticalDamage.Max / critDamageBonusRatio);

        // A fraction after dividing by 100. Example: 30 becomes 0.3.
        // The damage it gives is rounded up by the callers.
        return criticalDamageBonus / 100f;
    }

    public float GetFinalSilverArrowBonusDamage()
    {
        var heroData = GetHeroData();
        // All four terms below read skill slot 3. At a negative level each returns 0, so the roll
        // is Range(0, 0).
        int skillLevel = heroData.GetSkillLevel(3);

        // Each bound sums the flat percentage bonus and the crit-scaled bonus before the random
        // roll.
        float minBonusDamage = GetMinSilverArrowDamageBonus(skillLevel) + GetMinSilverArrowBonusDamageFromCriticalDamage(skillLevel);
        float maxBonusDamage = GetMaxSilverArrowDamageBonus(skillLevel) + GetMaxSilverArrowBonusDamageFromCriticalDamage(skillLevel);
        return UnityEngine.Random.Range(minBonusDamage, maxBonusDamage);
    }

    public float GetMinSilverArrowBonusDamageFromCriticalDamage(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float bonusRatio = GetSilverArrowBonusRatioFromCriticalDamage(skillLevel);
        // The ratio is a fraction of min attack, so with a ratio of 0.3 this adds 30% of min
        // attack.
        float increseDamage = currentStats.minAttack.Max * bonusRatio;

        return UnityEngine.Mathf.Ceil(increseDamage);
    }
    public float GetMaxSilverArrowBonusDamageFromCriticalDamage(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float bonusRatio = GetSilverArrowBonusRatioFromCriticalDamage(skillLevel);
        // This is the same ratio as the min path, applied to maxAttack.Max.
        float increseDamage = currentStats.maxAttack.Max * bonusRatio;

        return UnityEngine.Mathf.Ceil(increseDamage);
    }
}
