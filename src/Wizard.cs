/*
 * Implements a Wizard hero that gains a charge on each attack notification once Flare is unlocked,
 * and uses those charges to raise its ignite chance. Charges persist until ResetChargeCount, which
 * is the only place here that writes the charge label. Skill levels from HeroData index serialized
 * percentage lists that scale the current min and max attack or max health. Results are rounded
 * up, and a negative level gives 0. ApplyStatFromSkill adds the Flame attack bonus and the Focus
 * health bonus to currentStats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Grids;

public class Wizard : Hero
{
    /// <summary>
    /// Fetched from the same GameObject after base.Init.
    /// </summary>
    WizardAttack wizardAttack;

    [SerializeField] private List<float> percentageBonusPerCharge;
    [SerializeField] private List<float> percentageBonusHp;
    [SerializeField] private List<float> percentageDamageBonus;
    [SerializeField] private List<float> percentageBurnDamageBonus;
    [SerializeField] private List<int> igniteChanceBonus;
    [SerializeField] private GameObject chargeGameObject;
    [SerializeField] private TextMesh chargeCountText;

    private int chargeCount = 0;

    private int baseIgniteChance;
    /// <summary>
    /// Set to 2 in Init and only exposed here through GetMaxIgniteBurnTurn.
    /// </summary>
    private int maxIgniteBurnTurn;

    public override void Init(int level, Stats additionalStats)
    {
        heroClass = GameContants.HeroClass.Wizard.Value;
        // These values are set before base.Init, and the WizardAttack lookup happens after it.
        baseIgniteChance = 40;
        maxIgniteBurnTurn = 2;

        base.Init(level, additionalStats);
        wizardAttack = GetComponent<WizardAttack>();
        
        chargeGameObject.SetActive(false);
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";
    }

    protected override void ApplyStatFromSkill()
    {
        HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();
        
        int skillLevel = heroData.GetSkillLevel(Skills.Wizard.Flame);
        // Flame's bonus is a percentage of the current min and max attack, each rounded up on its
        // own.
        float minDamage = GetMinDamageBonus(skillLevel);
        float maxDamage = GetMaxDamageBonus(skillLevel);
        statsFromSkill.minAttack.Set(minDamage, minDamage);
        statsFromSkill.maxAttack.Set(maxDamage, maxDamage);
        
        skillLevel = heroData.GetSkillLevel(Skills.Wizard.Focus);
        float health = GetHealthBonus(skillLevel);
        // The Focus health bonus is a percentage of currentStats' max health, taken before these
        // skill stats are added.
        statsFromSkill.health.Set(health, health);
        
        currentStats.Add(statsFromSkill);
    }

    public override void OnMovedToNewDungeon()
    {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon()
    {
        base.OnArrivedToNewDungeon();
    }

    public override void OnReceivedNotifyAttack()
    {
        if (!IsDead())
        {
            // Charges build only once Flare is unlocked and only while the wizard is alive.
            if (IsSkillUnlocked(Skills.Wizard.Flare))
            {
                chargeCount++;
            }
        }
    }

    public override void OnDie()
    {
        base.OnDie();
    }

    public bool CanCastIgnite()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Wizard.Ignite);
        int igniteChance = GetFinalIgniteChance();
        
        // Random.Range with int arguments excludes the upper bound, so the roll is 1 to 100.
        int roll = UnityEngine.Random.Range(1, 101);

        // A roll at or below the chance succeeds, so a chance of 55 passes on 55 of 100 rolls and
        // 100 or more always passes; a negative Ignite level fails whatever the roll.
        return skillLevel >= 0 && roll <= igniteChance;
    }

    public bool IsChargeEnable()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Wizard.Flare);
        return skillLevel >= 0;
    }

    public float GetPercentageBonusPerCharge(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        return percentageBonusPerCharge[skillLevel];
    }

    public float GetMinDamageBonusPerCharge(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        // Example: a minAttack max of 20 at 7.5 percent per charge gives 1.5, rounded up to 2.
        float damage = currentStats.minAttack.Max * percentageBonusPerCharge[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMaxDamageBonusPerCharge(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.maxAttack.Max * percentageBonusPerCharge[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetHealthBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        // Example: 140 max health at 10 percent gives 14.
        float healthBonus = currentStats.health.Max * percentageBonusHp[skillLevel] / 100;
        healthBonus = Mathf.Ceil(healthBonus);
        return healthBonus;
    }

    public float GetMinDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.minAttack.Max * percentageDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMaxDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.maxAttack.Max * percentageDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMinBurnDamage(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.minAttack.Max * percentageBurnDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMinBurnDamage()
    {
        // Reads the current Ignite level itself; for that level, the result matches
        // GetMinBurnDamage(skillLevel).
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Wizard.Ignite);
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.minAttack.Max * percentageBurnDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMaxBurnDamage(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.maxAttack.Max * percentageBurnDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public float GetMaxBurnDamage()
    {
        // Same as the min version but scaled from maxAttack.
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Wizard.Ignite);
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float damage = currentStats.maxAttack.Max * percentageBurnDamageBonus[skillLevel] / 100;
        damage = Mathf.Ceil(damage);
        return damage;
    }

    public void ResetChargeCount()
    {
        chargeCount = 0;
        // Writes the label so it matches the zeroed count.
        chargeCountText.text = chargeCount.ToString();
    }

    public int GetChargeCount()
    {
        return chargeCount;
    }

    private int GetFinalIgniteChance()
    {
        int igniteChanceBonus = GetIgniteChanceBonusPerCharge();
        // Example: a base of 40 plus a Flare bonus of 5 per charge with 3 charges gives 55; with
        // Flare at a negative level the bonus is 0 and the chance stays 40.
        return baseIgniteChance + (igniteChanceBonus * chargeCount);
    }

    public int GetIgniteChanceBonusPerCharge()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Wizard.Flare);
        // Reads the current Flare level from HeroData on each call.
        return skillLevel < 0 ? 0 : igniteChanceBonus[skillLevel];
    }

    public int GetIgniteChanceBonusPerCharge(int skillLevel)
    {
        return skillLevel < 0 ? 0 : igniteChanceBonus[skillLevel];
    }

    public int GetBaseIgniteChance()
    {
        return baseIgniteChance;
    }

    public int GetMaxIgniteBurnTurn()
    {
        return maxIgniteBurnTurn;
    }
}
