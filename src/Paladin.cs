/*
 * Paladin hero whose mark, heal and damage reduction values come from per-level skill lists; a
 * negative level yields 0. ApplyStatFromSkill adds skill 1 health and skill 2 damage reduction on
 * top of the base skill stats. Skill 0 drives mark damage from max health and attack. Skill 3
 * drives the heal bonus other heroes read and the fraction that SetEnableDamageReductionBonus adds
 * or removes. The parameterless mark getters use current attack values, while the getters that
 * take a level use max values.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

public class Paladin : Hero
{
    /// <summary>
    /// Percent values per skill 0 level: mark damage as a share of max health and as a share of
    /// attack.
    /// </summary>
    [SerializeField] private List<float> markDamageFromHpRatios;
    [SerializeField] private List<float> markDamageFromDamageRatios;

    /// <summary>
    /// Percent values per skill 3 level: heal bonus as a share of attack and as a share of max
    /// health.
    /// </summary>
    [SerializeField] private List<float> markHealBonusFromDamage;
    [SerializeField] private List<float> markHealBonusFromHealth;

    [SerializeField] private List<float> damageReductionBonus;

    [SerializeField] private List<float> increaseDamageReductionBonus;

    [SerializeField] private List<float> hpBonus;

    private bool damageReductionBonusActive;

    public Paladin()
    {
    }

    public override void Init(int level, Stats additionalStats) {
        base.Init(level, additionalStats);
        heroClass = GameContants.HeroClass.Paladin.Value;
    }

    protected override void ApplyStatFromSkill() {
        base.ApplyStatFromSkill();

        HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();
        //+x% hp
        int skillLevel = heroData.GetSkillLevel(1);
        // Read from max health before statsFromSkill is added: 500 health at 8% adds 40.
        float healthBonus = GetHealthBonus(skillLevel);
        statsFromSkill.health.Set(healthBonus, healthBonus);

        //+x% damage reduction
        skillLevel = heroData.GetSkillLevel(2);
        // A raw value from the list, not scaled by any stat.
        float damageReductionBonus = GetDamageReductionBonus(skillLevel);
        statsFromSkill.damageReduction.Set(damageReductionBonus, damageReductionBonus);

        currentStats.Add(statsFromSkill);
    }

    /// <summary>
    /// Enable and disable calls must alternate, with the skill 3 level unchanged between them, for
    /// the removal to cancel the earlier addition.
    /// </summary>
    public void SetEnableDamageReductionBonus(bool enable) {
        // Example: 20 reduction with a 0.5 fraction adds 10 to give 30; disabling then removes 10,
        // a third of 30, leaving 20.
        float damageReductionBonus = GetIncreaseDamageReductionBonus()*currentStats.damageReduction.Max;
        damageReductionBonus *= enable ? 1 : -1 / (1 + GetIncreaseDamageReductionBonus());
        currentStats.damageReduction.ModifyMax(damageReductionBonus);
        Debug.Log(string.Format("enable damage reduction bonus:{0}, bonus: {1}", enable, currentStats.damageReduction.Max));
    }

    /// <summary>
    /// Gets the final damage from mark. This function will be called by dungeon monster
    /// </summary>
    /// <returns>The mark damage.</returns>
    public float GetMarkDamageFromHpRatio() {
		// Takes no level; the skill 0 level is read here, and a negative level gives 0.
		int paladinSkillLevel = GetHeroData().GetSkillLevel(0);
		if(paladinSkillLevel < 0) {
			return 0;
		}
		// Example: 400 max health at 5% gives 20.
		float damageFromHp = currentStats.health.Max*markDamageFromHpRatios[paladinSkillLevel]/100f;
        return Mathf.Ceil(damageFromHp);
    }

    public float GetMinMarkDamageFromDamageRatio() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        if(skillLevel < 0) {
            return 0;
        }
        // Reads Current rather than Max, unlike the overload that takes a level.
        float damageFromDamage = currentStats.minAttack.Current*markDamageFromDamageRatios[skillLevel]/100f;
        return Mathf.Ceil(damageFromDamage);
    }

    public float GetMaxMarkDamageFromDamageRatio() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        if(skillLevel < 0) {
            return 0;
        }
        float damageFromDamage = currentStats.maxAttack.Current*markDamageFromDamageRatios[skillLevel]/100f;
        return Mathf.Ceil(damageFromDamage);
    }

    public float GetMarkDamageFromDamageRatio() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        if(skillLevel < 0) {
            return 0;
        }
        // Gives the same value as GetMinMarkDamageFromDamageRatio.
        float damageFromDamage = currentStats.minAttack.Current*markDamageFromDamageRatios[skillLevel]/100f;
        return Mathf.Ceil(damageFromDamage);
    }

    public float GetMarkDamageFromHpRatio(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        var percentage = markDamageFromHpRatios[skillLevel]/100f;
        // Same result as the parameterless version when called with the current skill 0 level.
        return Mathf.Ceil(currentStats.health.Max*percentage);
    }

    public float GetMinMarkDamageFromDamageRatio(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        var percentage = markDamageFromDamageRatios[skillLevel]/100f;
        return Mathf.Ceil(currentStats.minAttack.Max*percentage);
    }

    public float GetMaxMarkDamageFromDamageRatio(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        var percentage = markDamageFromDamageRatios[skillLevel]/100f;
        return Mathf.Ceil(currentStats.maxAttack.Max*percentage);
    }

    public float GetMinMarkHealBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healBonus = currentStats.minAttack.Max*markHealBonusFromDamage[skillLevel]/100f;
        return Mathf.Ceil(healBonus);
    }

    public float GetMaxMarkHealBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healBonus = currentStats.maxAttack.Max*markHealBonusFromDamage[skillLevel]/100f;
        return Mathf.Ceil(healBonus);
    }

    /// <summary>
    /// Gets the final bonus heal from mark. This function will be called by other hero
    /// </summary>
    /// <returns>The mark heal bonus.</returns>
    public float GetMarkHealBonus() {
        var skillLevel = GetHeroData().GetSkillLevel(3);
        // Example: minimum 30 and maximum 50 attack at 20% give 6 to 10, and 400 health at 5% adds
        // 20, so 26 to 30 is returned.
        float minHeal = GetMinMarkHealBonus(skillLevel);
        float maxHeal = GetMaxMarkHealBonus(skillLevel);
        float healFromHp = GetMarkHealBonusFromHp(skillLevel);
        // The float Range includes both ends. With a negative skill 3 level every part is 0, so
        // the result is 0.
        return UnityEngine.Random.Range(minHeal, maxHeal)+healFromHp;
    }

    public float GetMarkHealBonusFromHp(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healBonus = currentStats.health.Max*markHealBonusFromHealth[skillLevel]/100f;
        return Mathf.Ceil(healBonus);
    }

    public float GetHealthBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healthBonus = currentStats.health.Max*hpBonus[skillLevel]/100f;
        return Mathf.Ceil(healthBonus);
    }

    public float GetDamageReductionBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        return damageReductionBonus[skillLevel];
    }

    public float GetIncreaseDamageReductionBonus() {
        // The result is used as a plain multiplier of damage reduction, so 0.5 adds half.
        var skillLevel = GetHeroData().GetSkillLevel(3);

        return GetIncreaseDamageReductionBonus(skillLevel);
    }

    public float GetIncreaseDamageReductionBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        return increaseDamageReductionBonus[skillLevel];
    }

    /// <summary>
    /// A mark can be created once skill 0 has any non-negative level.
    /// </summary>
    public bool CanCreateMark() {
        return GetHeroData().GetSkillLevel(0) >= 0;
    }
}
