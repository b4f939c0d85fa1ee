/*
 * Knight hero whose skill bonuses come from per-level lists indexed by each skill's current level;
 * a negative level yields 0. Init sets the class and the reflect defaults, runs the base setup,
 * then registers the PassiveKnightDamageReflection component on this object as an
 * after-got-attacked passive. ApplyStatFromSkill adds skill 1 health and skill 2 regen on top of
 * the base skill stats. The reflect getters combine a random attack roll with a share of max
 * health.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class Knight : Hero
{
    /// <summary>
    /// The percentage reflect.
    /// This percentage is relative to min-max attack
    /// </summary>
    [SerializeField] private List<float> percentageReflectFromDamage;

    /// <summary>
    /// The percentage reflect.
    /// This percentage is relative to health
    /// </summary>
    [SerializeField] private List<float> percentageReflectFromHp;

    [SerializeField] private List<float> percentageReflectDamageBonus;

    [SerializeField] private List<float> percentageBonusHp;

    [SerializeField] private List<float> percentageHealthRegen;
    [SerializeField] private List<int> reflectChanceBonus;

    public static readonly int KNIGHT_REFLECT_COUNT_BONUS = 5;
    private int baseReflectChance;
    private int reflectTimeBonus;

    public Knight()
    {
    }

    public override void Init(int level, Stats additionalStats) {
        heroClass = GameContants.HeroClass.Knight.Value;
        // The reflect chance starts at 40, and skill 3 adds its bonus on top in
        // GetFinalReflectChance.
        baseReflectChance = 40;
        reflectTimeBonus = 3;

        base.Init(level, additionalStats);


        var passiveKnightDamageReflection = GetComponent<PassiveKnightDamageReflection>();
        this.AddAfterGotAttackedPassive(passiveKnightDamageReflection, false);
    }
    protected override void ApplyStatFromSkill() {
        base.ApplyStatFromSkill();

		HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();
        //+x% hp
        int skillLevel = heroData.GetSkillLevel(1);
        // This is computed from health before statsFromSkill is added, so the bonus does not
        // include itself: 400 max health at 10% adds 40.
        float healthBonus = GetHealthBonus(skillLevel);
        statsFromSkill.health.Set(healthBonus, healthBonus);

        //+hp regen
        skillLevel = heroData.GetSkillLevel(2);
        // This is a raw percentage placed in healthRegenPercentage, not an amount of health.
        float healthRegenPercentageBonus = GetHealthRegenPercentageBonus(skillLevel);
        statsFromSkill.healthRegenPercentage.Set(healthRegenPercentageBonus, healthRegenPercentageBonus);

        currentStats.Add(statsFromSkill);
    }

    /// <summary>
    /// A negative level returns 0. A level at or past the end of percentageBonusHp makes the list
    /// index throw.
    /// </summary>
    public float GetHealthBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        float finalHealth = currentStats.health.Max*percentageBonusHp[skillLevel]/100f;
        finalHealth = Mathf.Ceil(finalHealth);

        return finalHealth;
    }

    public float GetReflectDamage() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        if(skillLevel < 0) {
            return 0;
        }

        // Example: an attack roll of 50 at 20% gives 10, and 300 max health at 5% gives a health
        // part of 15, so 25 is returned.
        float reflectFromDamage = currentStats.GetRandomAttack()*percentageReflectFromDamage[skillLevel]/100f;
        float reflectFromHealth = GetReflectDamageFromHealth(skillLevel);
        return Mathf.Ceil(reflectFromDamage+reflectFromHealth);
    }

    public float GetReflectDamageBonus() {
        int skillLevel = GetHeroData().GetSkillLevel(3);
        if(skillLevel < 0) {
            return 0;
        }

        // Same shape as GetReflectDamage but keyed to the skill 3 level, with the attack share
        // taken from percentageReflectDamageBonus.
        float reflectFromDamage = currentStats.GetRandomAttack()*percentageReflectDamageBonus[skillLevel]/100f;
        float reflectFromHealth = GetReflectDamageBonusFromHealth(skillLevel);
        return Mathf.Ceil(reflectFromDamage+reflectFromHealth);
    }

    public float GetMinReflectDamageFromAttackDamage(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        // Uses the max value of minAttack rather than a random attack roll, so this getter and the
        // max getter bound the attack part of the reflect.
        float dmg = currentStats.minAttack.Max*percentageReflectFromDamage[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMaxReflectDamageFromAttackDamage(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.maxAttack.Max*percentageReflectFromDamage[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetReflectDamageFromHealth(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.health.Max*percentageReflectFromHp[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }


    /// <summary>
    /// Returns the raw percentage, not a damage amount.
    /// </summary>
    public float GetReflectDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        return percentageReflectDamageBonus[skillLevel];
    }

    public float GetMinReflectDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.minAttack.Max*percentageReflectFromDamage[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMaxReflectDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.maxAttack.Max*percentageReflectFromDamage[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetReflectDamageBonusFromHealth(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.health.Max*percentageReflectFromHp[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetHealthRegenPercentageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        return percentageHealthRegen[skillLevel]; //not multiplied by current health
    }

    public float GetHealthRegenBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        // Turns the same percentage into health: 500 max health at 2% gives 10.
        float finalHealthRegen = currentStats.health.Max*percentageHealthRegen[skillLevel]/100f;
        return Mathf.Ceil(finalHealthRegen);
    }

    /// <summary>
    /// Knights give no bonus stats to other party members.
    /// </summary>
    public override void ApplyBonusStatsToPartyMember(List<Hero> heroes) {
    }

    /// <summary>
    /// Example: a skill 3 bonus of 10 gives 40 + 10 = 50; with a negative skill 3 level the chance
    /// stays 40.
    /// </summary>
    public int GetFinalReflectChance() {
        int skillLevel = GetHeroData().GetSkillLevel(3);
        return baseReflectChance + GetReflectChanceBonus(skillLevel);
    }

    public int GetReflectChanceBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        return reflectChanceBonus[skillLevel];
    }

    public int GetReflectTimeBonus() {
        return reflectTimeBonus;
    }
}
