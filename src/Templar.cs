/*
 * Implements a Templar hero that builds a charge each time it is hit while no party member holds a
 * castable shield. At five charges it resets the count and grants or refreshes a TemplarShield
 * passive on every living hero in GameplayManager.heroes. New shields get damage reduction from
 * the SacredGuardian and Inspire levels, plus reflect damage from this Templar's max health and a
 * rolled attack. Refreshed shields only get their health bonus and enable flag set again. The
 * serialized float lists are indexed by skill level, and each getter returns 0 for a negative
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Grids;
 
public class Templar : Hero
{
    [SerializeField] private TemplarShield shieldPrefab;
    [SerializeField] private List<float> shieldDamageReductionBonus;
    [SerializeField] private List<float> reflectDamageFromHpRatio;
    [SerializeField] private List<float> reflectDamageFromDamageRatio;
    [SerializeField] private List<float> damageReductionBonus;
    [SerializeField] private List<float> damageReductionBonusForShield;
    [SerializeField] private List<float> hpBonus;
    [SerializeField] private List<float> hpBonusFromShield;
    [SerializeField] private GameObject chargeGameObject;
    [SerializeField] private TextMesh chargeCountText;

    /// <summary>
    /// The SacredGuardian level, set in Init; the reflect and additional-reduction getters below
    /// index their lists with it.
    /// </summary>
    private int skillLevel;
    /// <summary>
    /// Set to 5 in Init; OnReceivedGotAttacked compares chargeCount against it.
    /// </summary>
    private int requiredChargeCreateShield;
    /// <summary>
    /// Set to 5 in Init and passed to each new shield through SetBonusFromShieldMaxCount.
    /// </summary>
    private int bonusFromShieldMaxCount;
    
    private int chargeCount = 0;
    /// <summary>
    /// Holds only the shields this Templar instantiated, so OnReset can reset them; refreshed
    /// existing shields are not added again.
    /// </summary>
    private List<TemplarShield> templarShields;

    public override void Init(int level, Stats additionalStats)
    {
        // These fields and the shield list are assigned before base.Init so they are already set
        // for anything base.Init calls.
        heroClass = GameContants.HeroClass.Templar.Value;
        skillLevel = GetHeroData().GetSkillLevel(Skills.Templar.SacredGuardian);
        requiredChargeCreateShield = 5;
        bonusFromShieldMaxCount = 5;

        templarShields = new List<TemplarShield>();
        
        base.Init(level, additionalStats);

        // The charge indicator starts hidden, and its text is drawn on the effect sorting layer.
        chargeGameObject.SetActive(false);
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";
        chargeCountText.text = chargeCount.ToString();
    }

    protected override void ApplyStatFromSkill()
    {
        base.ApplyStatFromSkill();

        HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();
        
        // The health bonus is a percentage of the current max health.
        int skillLevel = heroData.GetSkillLevel(Skills.Templar.IronWill);
        float healthBonus = GetHealthBonus(skillLevel);
        statsFromSkill.health.Set(healthBonus, healthBonus);
        
        // StrongSpirit adds a flat value taken from damageReductionBonus, not a percentage of any
        // stat.
        skillLevel = heroData.GetSkillLevel(Skills.Templar.StrongSpirit);
        float damageReductionBonus = GetDamageReductionBonus(skillLevel);
        statsFromSkill.damageReduction.Set(damageReductionBonus, damageReductionBonus);
        
        currentStats.Add(statsFromSkill);
    }

    public override void OnDie()
    {
        base.OnDie();
    }

    public override void OnReset()
    {
        base.OnReset();
        // Clears pending charges and resets each shield this Templar created.
        chargeCount = 0;
        
        foreach (TemplarShield templarShield in templarShields)
        {
            templarShield.Reset();
        }
    }

    public override void OnMovedToNewDungeon()
    {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon()
    {
        base.OnArrivedToNewDungeon();
    }

    public override void OnReceivedGotAttacked()
    {
        if (IsDead())
        {
            return;
        }

        bool shieldExist = CheckIfShieldExist();
        // Hits taken while any hero has a castable shield do not count toward the next one.
        if (!shieldExist)
        {
            chargeCount++;

            // Example: the fifth counted hit makes chargeCount 5, which resets it to 0 and creates
            // shields, so the label shows 0.
            if (chargeCount >= requiredChargeCreateShield)
            {
                chargeCount = 0;
                CreateShield();
            }
            
            chargeCountText.text = chargeCount.ToString();
        }
    }

    private bool CheckIfShieldExist()
    {
        bool shieldExist = false;
        List<Hero> heroes = GameplayManager.Instance.heroes;
        // Looks at every hero, dead or alive, and stops at the first TemplarShield passive whose
        // CanCast returns true.
        foreach (Hero hero in heroes)
        {
            if (hero.CheckAfterGotAttackedPassiveExist(typeof(TemplarShield)))
            {
                TemplarShield templarShield = 
                    (TemplarShield)hero.GetPassiveAfterGotAttack(typeof(TemplarShield));
                if (templarShield.CanCast())
                {
                    shieldExist = true;
                    break;
                }
            }
        }
        return shieldExist;
    }

    private void CreateShield()
    {
        SoundManager.Instance.Play("create_shield");

        List<Hero> heroes = GameplayManager.Instance.heroes;
        foreach (Hero hero in heroes)
        {
            if (!hero.IsDead())
            {
                // A hero that already carries a shield has it refreshed and re-enabled; the damage
                // reduction and reflect values set when it was created are kept.
                if (hero.CheckAfterGotAttackedPassiveExist(typeof(TemplarShield)))
                {
                    TemplarShield templarShield = 
                        (TemplarShield)hero.GetPassiveAfterGotAttack(typeof(TemplarShield));
                    templarShield.SetHasHealthBonus(CanShieldGiveBonus());
                    templarShield.SetHealthBonus(GetHealthBonusFromShield());
                    templarShield.SetEnable(true);
                }
                else
                {
                    // Computed per hero, so each new shield gets its own attack roll from
                    // GetRandomAttack.
                    float reflectDamage = GetReflectDamageFromHp() + GetReflectDamageFromDamage();
                
                    TemplarShield templarShield = Instantiate(shieldPrefab);
                    templarShield.SetDamageReductionBonus(GetFinalDamageReductionForShield());
                    templarShield.SetReflectDamageBonus(reflectDamage);
                    templarShield.SetHasHealthBonus(CanShieldGiveBonus());
                    templarShield.SetHealthBonus(GetHealthBonusFromShield());
                    templarShield.SetBonusFromShieldMaxCount(bonusFromShieldMaxCount);
                    
                    templarShields.Add(templarShield);
                    hero.AddAfterGotAttackedPassive(templarShield, true);
                }
            }
        }
    }

    private bool CanShieldGiveBonus()
    {
        // True for a level of zero or higher; every getter here treats a negative level as no
        // bonus.
        return GetHeroData().GetSkillLevel(Skills.Templar.Inspire) >= 0;
    }

    public int GetRequireTimeForCreatingShieldMaxCount()
    {
        return requiredChargeCreateShield;
    }

    public int GetHealthBonusFromShieldMaxTime()
    {
        return bonusFromShieldMaxCount;
    }

    public float GetShieldDamageReductionBonus()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Templar.SacredGuardian);
        return GetShieldDamageReductionBonus(skillLevel);
    }

    public float GetShieldDamageReductionBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        return shieldDamageReductionBonus[skillLevel];
    }

    private float GetReflectDamageFromHp()
    {
        // Uses the SacredGuardian level stored in Init and, unlike the public overload, does not
        // round up.
        if (skillLevel < 0)
        {
            return 0;
        }
        return (currentStats.health.Max * reflectDamageFromHpRatio[skillLevel] / 100);
    }

    private float GetReflectDamageFromDamage()
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        // Example: a rolled attack of 30 with a ratio of 20 adds 6 to the shield's reflect damage.
        return (currentStats.GetRandomAttack() * reflectDamageFromDamageRatio[skillLevel] / 100);
    }

    public float GetDamageReductionBonus(int _skillLevel)
    {
        if (_skillLevel < 0)
        {
            return 0;
        }
        return (damageReductionBonus[_skillLevel]);
    }

    public float GetReflectDamageFromHp(int _skillLevel)
    {
        if (_skillLevel < 0)
        {
            return 0;
        }
        // Example: max health 253 with a ratio of 10 gives 25.3, rounded up to 26.
        float reflectDamageFromHp = (currentStats.health.Max * reflectDamageFromHpRatio[_skillLevel] / 100);
        reflectDamageFromHp = Mathf.Ceil(reflectDamageFromHp);
        return reflectDamageFromHp;
    }

    public float GetMinReflectDamageFromDamage(int _skillLevel)
    {
        if (_skillLevel < 0)
        {
            return 0;
        }
        // Uses the upper value of minAttack; the max variant below does the same with maxAttack,
        // giving the two bounds of the reflect range.
        float reflectDamageFromDamage = 
            (currentStats.minAttack.Max * reflectDamageFromDamageRatio[_skillLevel] / 100);
        return Mathf.Ceil(reflectDamageFromDamage);
    }

    public float GetMaxReflectDamageFromDamage(int _skillLevel)
    {
        if (_skillLevel < 0)
        {
            return 0;
        }
        float reflectDamageFromDamage = 
            (currentStats.maxAttack.Max * reflectDamageFromDamageRatio[_skillLevel] / 100);
        return Mathf.Ceil(reflectDamageFromDamage);
    }

    private float GetFinalDamageReductionForShield()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Templar.Inspire);
        // The shield's reduction is the Inspire entry plus the SacredGuardian entry, for example 5
        // + 10 = 15 when both levels are non-negative.
        return GetDamageReductionBonusForShield(skillLevel) + GetShieldDamageReductionBonus();
    }

    public float GetDamageReductionBonusForShield(int skillLevel)
    {
        return skillLevel < 0 ? 0 : damageReductionBonusForShield[skillLevel];
    }

    public float GetHealthBonus(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        float healthBonus = (currentStats.health.Max * hpBonus[skillLevel] / 100);
        return Mathf.Ceil(healthBonus);
    }

    public float GetAdditionalDamageReduction()
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        // Reads damageReductionBonus at the SacredGuardian level stored in Init rather than at a
        // level passed in.
        return damageReductionBonus[skillLevel];
    }

    public float GetHealthBonusFromShield()
    {
        int skillLevel = GetHeroData().GetSkillLevel(Skills.Templar.Inspire);
        return GetHealthBonusFromShield(skillLevel);
    }

    public float GetHealthBonusFromShield(int skillLevel)
    {
        if (skillLevel < 0)
        {
            return 0;
        }
        
        // A percentage of current max health, rounded up: 120 health at 15 percent gives 18.
        float healthBonus = (currentStats.health.Max * hpBonusFromShield[skillLevel] / 100);
        return Mathf.Ceil(healthBonus);
    }
}
