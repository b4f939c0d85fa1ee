/*
 * Priest hero that charges up from received attacks and heals through its PriestHeal component.
 * Each received attack adds one charge. CanHeal needs skill 0, at least requiredChargeForHeal
 * charges and a health ratio above minHealthRatioForHeal. GetHealValue adds a share of max health,
 * a random share of attack and a share of the missing health the caller passes, and cuts the total
 * under cooldown. The heal's health cost is the skill 0 cost minus the skill 3 reduction, both
 * taken from max health.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Priest : Hero
{
    private int requiredChargeForHeal;
    private int chargeCount;

    [SerializeField] private List<float> healHpCost;
    [SerializeField] private List<float> reduceHealHpCost;
    [SerializeField] private List<float> percentageHealDamageFromDamage;
    [SerializeField] private List<float> percentageHealDamageFromHp;
    [SerializeField] private List<float> percentageHealDamageFromMissingHealth;

    [SerializeField] private List<float> percentageBonusHp;
    [SerializeField] private List<float> percentageHealthRegen;

    [SerializeField] private GameObject chargeGameObject;

    [SerializeField] private TextMesh chargeCountText;

    private PriestHeal priestHeal;

    /// <summary>
    /// Strict lower bound on the health ratio for healing; Init sets it to 0.15.
    /// </summary>
    float minHealthRatioForHeal;
    /// <summary>
    /// Share removed from a heal under cooldown; Init sets it to 0.85.
    /// </summary>
    float reducedHealFromCooldown;

    private readonly float BASE_HEAL_COST = 6.2f;
    private readonly float BASE_REDUCE_HEAL_COST = 2.2f;
    private readonly float BASE_MIN_HEAL = 3.2f;
    private readonly float BASE_MAX_HEAL = 5.6f;
    private readonly float BASE_HEAL_FROM_HP = 4.2f;

    public Priest()
    {
    }

    public override void Init(int level, Stats additionalStats) {
        heroClass = GameContants.HeroClass.Priest.Value;
        base.Init(level, additionalStats);

        minHealthRatioForHeal = 0.15f;
        requiredChargeForHeal = 3;
        reducedHealFromCooldown = 0.85f;
        priestHeal = GetComponent<PriestHeal>();
        // PriestHeal must be on the same GameObject, and it receives this priest here before Heal
        // can forward to it.
        priestHeal.Init(this, false);
        chargeGameObject.SetActive(false);
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";
        // Init does not clear chargeCount, so the text shows whatever count the field already
        // holds.
        chargeCountText.text = chargeCount.ToString();
    }

    protected override void ApplyStatFromSkill() {
        HeroData heroData = GetHeroData();
        Stats statsFromSkill = Stats.CreateBasedStats();

        //+x% hp
        int skillLevel = heroData.GetSkillLevel(1);
        float healthBonus = GetHealthBonus(skillLevel);
        statsFromSkill.health.Set(healthBonus, healthBonus);

        //+hp regen
        skillLevel = heroData.GetSkillLevel(2);
        float healthRegenPercentageBonus = GetHealthRegenPercentageBonus(skillLevel);
        statsFromSkill.healthRegenPercentage.Set(healthRegenPercentageBonus, healthRegenPercentageBonus);

        currentStats.Add(statsFromSkill);
    }

    public override void OnMovedToNewDungeon() {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon() {
        base.OnArrivedToNewDungeon();
    }

    public override void OnDie() {
        base.OnDie();
    }

    public override void OnReceivedGotAttacked() {
        // Writes the field directly and refreshes the text itself, as the ChargeCount setter does.
        chargeCount++;
        chargeCountText.text = chargeCount.ToString();
    }

    public int RequiredChargeForHeal {
        get {
            return requiredChargeForHeal;
        }
        set {
            requiredChargeForHeal = value;
        }
    }

    public int ChargeCount {
        get {
            return chargeCount;
        }
        // Keeps chargeCountText in step with the count on every assignment.
        set {
            chargeCount = value;
            chargeCountText.text = chargeCount.ToString();
        }
    }

    public bool CanHeal() {
        Debug.Log("heal ratio: " + currentStats.health.Ratio);
        var healSkillLevel = GetHeroData().GetSkillLevel(0);
        if(healSkillLevel < 0) {
            return false;
        }
        // Example: with 3 charges and 3 required, a priest at 20% health can heal; at exactly 15%
        // the strict comparison refuses.
        return ChargeCount >= RequiredChargeForHeal && currentStats.health.Ratio > minHealthRatioForHeal;
    }

    public float GetMinHealFromDamage(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healPercentage = percentageHealDamageFromDamage[skillLevel]/100.0f;
        float healFromDamage = currentStats.minAttack.Max * healPercentage;
        healFromDamage = Mathf.Ceil(healFromDamage);
        return healFromDamage;
    }

    public float GetMaxHealFromDamage(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float healPercentage = percentageHealDamageFromDamage[skillLevel]/100.0f;
        float healFromDamage = currentStats.maxAttack.Max * healPercentage;
        healFromDamage = Mathf.Ceil(healFromDamage);
        return healFromDamage;
    }

    public float GetFinalHealCost() {
        var healSkillLevel = GetHeroData().GetSkillLevel(0);
        var reduceSkillLevel = GetHeroData().GetSkillLevel(3);
        // Example: 500 max health at 6% costs 30, and a 2% reduction takes off 10, giving 20.
        return GetHealCost(healSkillLevel) - GetReducedHealCost(reduceSkillLevel);
    }

    public float GetHealCost(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        float healCost = currentStats.health.Max*healHpCost[skillLevel]/100f;
        return Mathf.Ceil(healCost);
    }

    public float GetReducedHealCost(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        float reducedHealCost = currentStats.health.Max*reduceHealHpCost[skillLevel]/100f;
        return Mathf.Ceil(reducedHealCost);
    }

    public float GetHealBonusFromMissingHealth(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        // Returns a percentage; GetHealValue divides it by 100 and applies it to the missing
        // health it is given.
        return percentageHealDamageFromMissingHealth[skillLevel];
    }

    public float GetHealFromHp(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        float healPercentage = percentageHealDamageFromHp[skillLevel]/100.0f;
        float healFromHp = currentStats.health.Max * healPercentage;
        healFromHp = Mathf.Ceil(healFromHp);
        return healFromHp;
    }

    public float GetHealValue(float missingHealth, bool hasHealCooldown) {
        var normalHealSkillLevel = GetHeroData().GetSkillLevel(0);
        var healAmplifySkillLevel = GetHeroData().GetSkillLevel(3);
        var healFromHpBase = GetHealFromHp(normalHealSkillLevel);
        var min = GetMinHealFromDamage(normalHealSkillLevel);
        var max = GetMaxHealFromDamage(normalHealSkillLevel);
        // The float Range includes both ends, so the attack part can be anywhere between the
        // rounded min and max.
        var randomHeal = UnityEngine.Random.Range(min, max);
        var healFromMissingHealth = missingHealth * (GetHealBonusFromMissingHealth(healAmplifySkillLevel)/100.0f);
        Debug.Log("heal from missing health: " + healFromMissingHealth);
        // Example: 500 health at 4% gives 20, the attack roll gives 4, and 200 missing health at
        // 10% gives 20, for a total of 44.
        var healValue = healFromHpBase + randomHeal + healFromMissingHealth;
        if(hasHealCooldown){

            // Subtracts 85% and keeps 15%: 44 becomes 6.6.
            healValue -= (healValue*reducedHealFromCooldown);
        }
        return healValue;
    }

    public void Heal() {
        // Forwards to the PriestHeal component set up in Init, so Init must run first.
        priestHeal.Heal();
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
        // Converts the same percentage to health: 500 max health at 3% gives 15.
        float finalHealthRegen = currentStats.health.Max*percentageHealthRegen[skillLevel]/100f;
        return Mathf.Ceil(finalHealthRegen);
    }

    public float GetHealthBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        // Read from max health before ApplyStatFromSkill adds the result: 500 health at 10% gives
        // 50.
        float finalHealth = currentStats.health.Max*percentageBonusHp[skillLevel]/100f;
        finalHealth = Mathf.Ceil(finalHealth);

        return finalHealth;
    }
}
