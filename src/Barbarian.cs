/*
 * Manages a barbarian's fury state. Charge builds from hits taken and attacks dealt, and reaching
 * the cap turns fury on, which raises attack by a percentage and shows the fury effect. Fury needs
 * skill 0 learned. Skill 1 adds health and skill 2 adds critical chance and damage through
 * ApplyStatFromSkill. Each time fury turns off, skill 3 can grant a flat attack increase, up to a
 * per-level count. The charge text and the fury effect object follow the state across death, reset
 * and dungeon moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Barbarian : Hero
{
    [SerializeField]
    private List<float> percentageBonusDamages;  //비율로 표시
    [SerializeField]
    private List<float> furiousPercentageDamageBonus;
    [SerializeField]
    private List<float> permanentPercentageDamageBonus;
    [SerializeField]
    private List<float> healthRestoreBonus;
    [SerializeField]
    private List<float> criticalBonuses;
    [SerializeField]
    private List<float> criticalDamageBonuses;
    [SerializeField]
    private List<float> percentageBonusHp;
    [SerializeField]
    private List<int> permanentDamageMaxCount;

    /// <summary>
    /// Runs from 0 to maxChargeCount. SetEnableFury fills it to the cap when fury turns on and
    /// clears it to 0 when fury turns off.
    /// </summary>
    private int chargeCount;
    private int maxChargeCount;
    /// <summary>
    /// Counts the permanent bonuses granted so far, capped by permanentDamageMaxCount at skill 3's
    /// level.
    /// </summary>
    private int permanentDamageCount;
    private bool enableFury;

    private BarbarianAttack barbarianAttack;

    private _2dxFX_Fire furyEffect;

    [SerializeField]
    public GameObject furyFX;

    [SerializeField]
    private GameObject chargeGameObject;
    [SerializeField]
    private TextMesh chargeCountText;
    // Use this for initialization
    public override void Init(int level, Stats additionalStats)
    {
        heroClass = GameContants.HeroClass.Barbarian.Value;
        base.Init(level, additionalStats);

        // Charge needed to trigger fury.
        maxChargeCount = 10;
        
        // UpdateChargeCount uses this component when the cap is reached, so Init must run first.
        barbarianAttack = GetComponent<BarbarianAttack>();

        chargeGameObject.SetActive(false);
        // Moves the count text onto the "effect" sorting layer.
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";

        chargeCountText.text = string.Format("{0}/{1}", chargeCount, maxChargeCount);
    }

    protected override void ApplyStatFromSkill()
    {
        var heroData = GetHeroData();
        Stats skillStat = Stats.CreateBasedStats();

        int healthbonusSkill = heroData.GetSkillLevel(1);
        float healthBonus = GetHealthBonus(healthbonusSkill);
        skillStat.health.Set(healthBonus,healthBonus);

        int crticalSkill = heroData.GetSkillLevel(2);
        float criticalBonus = GetCriticalBonus(crticalSkill);
        float criticalDamageBonus = GetCriticalDamageBonus(crticalSkill);
        skillStat.criticalChance.Set(criticalBonus, criticalBonus);
        skillStat.criticalDamage.Set(criticalDamageBonus, criticalDamageBonus);

        currentStats.Add(skillStat);
    }

    public override void OnDie()
    {
        base.OnDie();
        furyFX.SetActive(false);
    }

    public override void OnReset()
    {
        // SetEnableFury(false) can increment permanentDamageCount through AddPermanentBonus, so
        // clearing the counter afterwards leaves it at zero.
        SetEnableFury(false);
        permanentDamageCount = 0;

        base.OnReset();
    }

    public override void OnMovedToNewDungeon()
    {
        base.OnMovedToNewDungeon();
        // The effect is hidden during the move and restored from enableFury on arrival, so fury
        // carries over to the new dungeon.
        furyFX.SetActive(false);
    }

    public override void OnArrivedToNewDungeon()
    {
        base.OnArrivedToNewDungeon();
        furyFX.SetActive(enableFury);
    }

    public override void OnGetAttacked(Unit fromUnit, float damage)
    {
        base.OnGetAttacked(fromUnit, damage);
        // Charge does not grow while fury is active, after death, or without skill 0.
        if(enableFury || IsDead() || !CanEnableFury())
            return;

        // A hit adds 3, against 1 per attack. With a cap of 10, four hits from 0 reach 12, which
        // is clamped to 10.
        chargeCount += 3;
        UpdateChargeCount();
    }

    public void IncreaseChargeCountFromAttack()
    {
        if (enableFury || IsDead() || !CanEnableFury())
            return;

        chargeCount++;
        UpdateChargeCount();
    }

    private void UpdateChargeCount()
    {
        if (chargeCount >= maxChargeCount)
        {
            chargeCount = maxChargeCount;
            barbarianAttack.EnableFuryAttack();
            // SetEnableFury writes only the bare count, so the next line restores the "count/max"
            // format.
            SetEnableFury(true);
        }
        chargeCountText.text = string.Format("{0}/{1}", chargeCount, maxChargeCount);
    }

    public bool IsFuryEnabled()
    {
        return enableFury;
    }

    public bool CanEnableFury()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(0);

        return skillLevel >= 0;
    }

    public void SetEnableFury(bool enable)
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(0);

        enableFury = enable;
        // Fury on fills the charge to the cap, and fury off empties it.
        chargeCount = enable ? maxChargeCount : 0;

        // The skill 0 percentage is applied as a positive change on enable and as the same
        // negative change on disable.
        float damagePercentage = enable ? GetBonusDamage(skillLevel) : - GetBonusDamage(skillLevel);

        currentStats.minAttack.ModifyPercentage(damagePercentage);
        currentStats.maxAttack.ModifyPercentage(damagePercentage);

        furyFX.SetActive(enable);

        chargeCountText.text = chargeCount.ToString();

        // A permanent bonus can only come from turning fury off, and only when skill 3 is learned.
        if(!enable && CanAddPermanentBonus())
            AddPermanentBonus();
    }

    private bool CanAddPermanentBonus()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(3);

        return skillLevel >= 0;
    }

    public int GetPermanentBonusMaxCount()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(3);

        return skillLevel >= 0 ? permanentDamageMaxCount[skillLevel] : 0;
    }

    private void AddPermanentBonus()
    {
        var heroData = GetHeroData();
        int skillLevel = heroData.GetSkillLevel(3);

        // Once the count reaches the per-level cap, further calls add nothing. Example: a cap of 3
        // lets three fury endings raise attack.
        if(permanentDamageCount < permanentDamageMaxCount[skillLevel])
        {
            float bonusMinDamage = GetPermanentMinDamageBonus(skillLevel);
            float bonusMaxDamage = GetPermanentMaxDamageBonus(skillLevel);

            currentStats.minAttack.Modify(bonusMinDamage, bonusMinDamage);
            currentStats.maxAttack.Modify(bonusMaxDamage, bonusMaxDamage);

            permanentDamageCount++;
        }
    }

    public float GetBonusDamage(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        return percentageBonusDamages[skillLevel];
    }

    public float GetFuriousMinDamage(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        // Example: minAttack.Max 41 with 25 percent gives 10.25, which rounds up to 11.
        float damage = currentStats.minAttack.Max * furiousPercentageDamageBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(damage);
    }

    public float GetFuriousMaxDamage(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        float damage = currentStats.maxAttack.Max * furiousPercentageDamageBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(damage);
    }

    public float GetPermanentMinDamageBonus(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        float damage = currentStats.minAttack.Max * permanentPercentageDamageBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(damage);
    }

    public float GetPermanentMaxDamageBonus(int skillLevel)                //스킬레벨에 따라 주는 대미지 보너스 
    {
        if (skillLevel < 0)
            return 0f;

        float damage = currentStats.maxAttack.Max * permanentPercentageDamageBonus[skillLevel] / 100f;
          
        return UnityEngine.Mathf.Ceil(damage);
    }

    public float GetHealthRestoreBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        // Restores a percentage of max health, rounded up.
        float restoreHealth = currentStats.health.Max * healthRestoreBonus[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(restoreHealth);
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

    public float GetHealthBonus(int skillLevel)
    {
        if (skillLevel < 0)
            return 0f;

        // Computed from health.Max before ApplyStatFromSkill adds this bonus.
        float healthBonus = currentStats.health.Max * percentageBonusHp[skillLevel] / 100f;

        return UnityEngine.Mathf.Ceil(healthBonus);
    }
}
