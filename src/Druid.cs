/*
 * Runs a druid that gives up attack power to summon a protector hero. Each IncreseChargeCount call
 * adds one charge, and the fifth summons a protector whose health and attack are percentages of
 * the druid's own. While the protector lives, the druid's attack is lowered by a sacrificed
 * percentage, which the listener callback adds back when the protector disappears. The druid also
 * answers the protector's same-target queries, raising a damage value by a percentage when both
 * aim at the same unit. Skill 0 governs the protector, skills 1 and 2 add attack and health, and
 * skill 3 sets the same-target bonus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Druid : Hero, DruidProtector.DruidProtectorListener
{
    [SerializeField]
    private List<float> protectorHpRatios;
    [SerializeField]
    private List<float> protectorDamageRatios;
    [SerializeField]
    private List<float> percentageBonusHp;
    [SerializeField]
    private List<float> percentageDamageBonus;
    [SerializeField]
    private List<int> protectorAttackCountBonus;
    /// <summary>
    /// Percentage points subtracted from baseSacrifiedDamage at each skill 0 level.
    /// </summary>
    [SerializeField]
    private List<int> reducedSacrifiedDamage;
    [SerializeField]
    private List<float> protectorCriticalBonus;
    [SerializeField]
    private List<float> protectorCriticalDamageBonus;
    [SerializeField]
    private List<float> sameTargetDamageBonus;

    [SerializeField]
    private DruidProtector protectorPrefab;
    private DruidProtector druidProtector;

    [SerializeField]
    private GameObject chargeGameObject;
    [SerializeField]
    private TextMesh chargeCountText;

    /// <summary>
    /// Starting percentage of attack given up per protector.
    /// </summary>
    private int baseSacrifiedDamage;
    private int chargeCount;
    private int chargeCountMax;
    /// <summary>
    /// Protector attacks before removal, before the per-level bonus is added.
    /// </summary>
    private int baseProtectorAttackCount;
    // Use this for initialization

    public override void Init(int level, Stats additionalStats)
    {
        heroClass = GameContants.HeroClass.Druid.Value;
        base.Init(level, additionalStats);

        chargeCount = 0;
        chargeCountMax = 5;
        baseSacrifiedDamage = 65;
        baseProtectorAttackCount = 3;

        chargeGameObject.SetActive(false);
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";

        chargeCountText.text = chargeCount.ToString();
    }

    protected override void ApplyStatFromSkill()
    {
        var heroData = GetHeroData();
        Stats skillStat = Stats.CreateBasedStats();

        int damageBonnusSkill = heroData.GetSkillLevel(1);
        float minDamageBonus = GetMinDamageBonus(damageBonnusSkill);
        float maxDamageBonus = GetMaxDamageBonus(damageBonnusSkill);
        skillStat.minAttack.Set(minDamageBonus, minDamageBonus);
        skillStat.maxAttack.Set(maxDamageBonus, maxDamageBonus);

        int healthBonusSkill = heroData.GetSkillLevel(2);
        float healthBonus = GetHealthBonus(healthBonusSkill);
        skillStat.health.Set(healthBonus, healthBonus);

        currentStats.Add(skillStat);
    }

    public override void OnMovedToNewDungeon()
    {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon()
    {
        base.OnArrivedToNewDungeon();
    }

    public override void OnDie()
    {
        base.OnDie();
    }

    public override void OnReset()
    {
        base.OnReset();

        chargeCount = 0;
    }

    private bool CanCreateTitan()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(0);

        // Charging stops while this druid's own protector is alive.
        return skillLevel >= 0 && !HasProtector();
    }

    public void IncreseChargeCount()
    {
        if(!CanCreateTitan()) return;

        // Reaching the max resets the charge to 0 and then summons. Example: with a max of 5, the
        // fifth call that passes CanCreateTitan creates the protector.
        chargeCount++;
        if (chargeCount >= chargeCountMax)
        {
            chargeCount = 0;
            CreateProtector();
        }

        chargeCountText.text = chargeCount.ToString();
    }

    public void CreateProtector()
    {
        var heroes = GameplayManager.Instance.heroes;
        // Counts live protectors among all heroes, including those of other druids. The type test
        // matches DruidProtector exactly, not subclasses.
        int count = heroes.Count(protector => protector.GetType().Equals(typeof(DruidProtector)) && !protector.IsDead());

        // With two live protectors nothing happens here, so no attack penalty is applied either.
        if (count < 2)
        {
            var heroData = GetHeroData();
            int skillLevel = heroData.GetSkillLevel(0);

            float hpRatio = protectorHpRatios[skillLevel];
            float minDamageRatio = protectorDamageRatios[skillLevel];
            float maxDamageRatio = protectorDamageRatios[skillLevel];

            float hp = currentStats.health.Max * hpRatio / 100f;
            float minDamage = currentStats.minAttack.Max * minDamageRatio / 100f;
            float maxDamage = currentStats.maxAttack.Max * maxDamageRatio / 100f;

            // A second protector keeps only 35 percent of the computed damage, but its health is
            // not cut. Example: 200 damage becomes 200 - 130 = 70.
            if (count == 1)
            {
                minDamage -= minDamage * 0.65f;
                maxDamage -= maxDamage * 0.65f;
            }

            Stats stats = Stats.CreateBasedStats();
            stats.health.Set(hp, hp);
            stats.minAttack.Set(minDamage, minDamage);
            stats.maxAttack.Set(maxDamage, maxDamage);

            Debug.Log("protector stat");
            stats.Log();

            // Init runs before SetDruidProtectorListener. That call needs the attack component
            // Init fetches, and it replaces Init's attack count with this druid's value.
            druidProtector = Instantiate(protectorPrefab);
            druidProtector.Init(level, stats);
            AuraManager.Instance.CreateAura(druidProtector, GameContants.HeroClass.DruidProtector.Value);
            druidProtector.SetDruidProtectorListener(this);

            // Example: base 65 with a reduced entry of 15 gives 50, applied as -50 percent to both
            // attack stats.
            int percentage = GetSacrifiedDamage();

            currentStats.minAttack.ModifyPercentage(-percentage);
            currentStats.maxAttack.ModifyPercentage(-percentage);

            Debug.Log(string.Format("damage:{0}~{1}", currentStats.minAttack.Max, currentStats.maxAttack.Max));

            GameplayManager.Instance.AddSummonUnit(druidProtector);
        }
    }

    public bool HasProtector()
    {
        // Null means this druid has not created a protector yet.
        if (druidProtector == null) return false;

        return !druidProtector.IsDead();
    }

    /// <summary>
    /// Gives the same health and attack as CreateProtector without the second-protector cut, and
    /// creates nothing.
    /// </summary>
    public Stats GetProtectorStats(int skillLevel)
    {
        Stats stats = Stats.CreateBasedStats();

        if (skillLevel < 0) return stats;

        float hpRatio = protectorHpRatios[skillLevel];
        float minDamageRatio = protectorDamageRatios[skillLevel];
        float maxDamageRatio = protectorDamageRatios[skillLevel];

        float hp = currentStats.health.Max * hpRatio / 100f;
        float minDamage = currentStats.minAttack.Max * minDamageRatio / 100f;
        float maxDamage = currentStats.maxAttack.Max * maxDamageRatio / 100f;

        Debug.Log("hp: " + hp);

        stats.health.Set(hp, hp);
        stats.minAttack.Set(minDamage, minDamage);
        stats.maxAttack.Set(maxDamage, maxDamage);

        return stats;
    }

    public int GetSacrifiedDamage()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(0);

        if (skillLevel < 0) return 0;

        // Example: 65 - 10 = 55 percent at a level whose entry is 10.
        return baseSacrifiedDamage - reducedSacrifiedDamage[skillLevel];
    }

    public int GetSacrifiedDamage(int skillLevel)
    {
        if (skillLevel < 0) return 0;

        return baseSacrifiedDamage - reducedSacrifiedDamage[skillLevel];
    }

    #region DruidProtectorListener

    void DruidProtector.DruidProtectorListener.OnProtectorDisappeared()
    {
        // Adds back the percentage CreateProtector subtracted, recomputed from the current skill 0
        // level.
        int percent = GetSacrifiedDamage();

        currentStats.minAttack.ModifyPercentage(percent);
        currentStats.maxAttack.ModifyPercentage(percent);

        Debug.Log(string.Format("damage:{0}~{1}", currentStats.minAttack.Max, currentStats.maxAttack.Max));
    }

    /// <summary>
    /// The interface's DoAttackSameTarget is satisfied by the public method of that name below.
    /// </summary>
    DamageValue DruidProtector.DruidProtectorListener.OnGetDamageBonusAttackingSameTarget(DamageValue originalDamage)
    {
        return GetAttackDamageWithSameTargetBonus(originalDamage);
    }

    #endregion 

    public float GetHealthBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float healthBonus = currentStats.health.Max * percentageBonusHp[skillLevel] / 100f;

        healthBonus = Mathf.Ceil(healthBonus);

        return healthBonus;
    }

    public float GetMinDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float damageBonus = currentStats.minAttack.Max * percentageDamageBonus[skillLevel] / 100f;

        return Mathf.Ceil(damageBonus);
    }

    public float GetMaxDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        float damageBonus = currentStats.maxAttack.Max * percentageDamageBonus[skillLevel] / 100f;

        return Mathf.Ceil(damageBonus);
    }

    public int GetProtectorAttackCount(int skillLevel)
    {
        if (skillLevel < 0) return 0;

        // The base of 3 plus the per-level bonus. Example: an entry of 2 gives 5 attacks.
        return baseProtectorAttackCount + protectorAttackCountBonus[skillLevel];
    }

    public int GetProtectorAttackCountBonus(int skillLevel)
    {
        if (skillLevel < 0) return 0;

        return protectorAttackCountBonus[skillLevel];
    }

    public float GetReducedSacrifiedDamage(int skillLevel)
    {
        if (skillLevel < 0) return 0;

        return reducedSacrifiedDamage[skillLevel];
    }

    public float GetProtectorCriticalBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        return protectorCriticalBonus[skillLevel];
    }

    public float GetProtectorCriticalDamageBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        return protectorCriticalDamageBonus[skillLevel];
    }

    public float GetSameTargetAttackBonus(int skillLevel)
    {
        return skillLevel >= 0 ? sameTargetDamageBonus[skillLevel] : 0f;
    }

    /// <summary>
    /// Reads skill 3 itself. The overload above takes the level from the caller.
    /// </summary>
    public float GetSameTargetAttackBonus()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(3);

        return skillLevel >=0 ? sameTargetDamageBonus[skillLevel] : 0f;
    }

    public bool DoAttackSameTarget()
    {
        if (HasProtector())
        {
            // This block only logs which unit lacks a target.
            bool druidHasNoTarget = GetTarget() == null;
            bool protectorHasNoTarget = druidProtector.GetTarget() == null;

            Debug.Log(string.Format("druid target: {0}, titan target: {1}", druidHasNoTarget, protectorHasNoTarget));
        }

        // Returns false with no live protector, a null target on either unit, or a dead druid.
        if (!HasProtector() || GetTarget() == null || druidProtector.GetTarget() == null
            || IsDead()) 
            return false;

        bool attackSameTarget = druidProtector.GetTarget().Equals(GetTarget());

        return attackSameTarget;
    }

    public DamageValue GetAttackDamageWithSameTargetBonus(DamageValue originalDamage)
    {
        Debug.Log("GetAttackDamageWithSameTargetBonus");

        if (!DoAttackSameTarget())
            return originalDamage;

        float damageBonus = GetSameTargetAttackBonus();

        // The long cast truncates the bonus, which is then added to the original. Example: 203
        // with 25 percent gives 50.75, truncated to 50, for a total of 253.
        long increaseDamage = (long)( originalDamage.GetDamage() * (damageBonus / 100f));

        increaseDamage += originalDamage.GetDamage();

        Debug.Log(string.Format("before same target damage: {0}", originalDamage.GetDamage()));

        // Changes and returns the same DamageValue that was passed in.
        originalDamage.SetDamage(increaseDamage);

        Debug.Log(string.Format("after same target damage: {0}", originalDamage.GetDamage()));

        return originalDamage;
    }
}
