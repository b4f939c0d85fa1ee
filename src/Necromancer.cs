/*
 * Necromancer hero that gathers souls from enemy deaths. When it is the flagged first necromancer,
 * it also explodes a random living monster on each kill and curses all monsters on arrival. Each
 * kill while skill 3 is unlocked adds a soul, up to the cap for the skill 0 level, and raises both
 * attack bounds by the soul bonus percentage. Init clears the first-necromancer flag and
 * SetIsFirstNecromancer sets it afterwards; OnDie asks GameplayManager to update which hero holds
 * it. Skill bonuses come from per-level lists, and a negative level yields 0.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;

public class Necromancer : Hero
{
    [SerializeField] private List<float> amplifyDamageBonuses;
    [SerializeField] private List<float> soulDamageBonuses;
    [SerializeField] private List<int> maxSoulCount;
    [SerializeField] private List<float> percentageBonusHp;
    [SerializeField] private List<float> percentageDamageBonus;
    [SerializeField] private List<float> explosionDamageBonus;

    [SerializeField] private GameObject chargeGameObject;
    [SerializeField] private TextMesh chargeCountText;

    [SerializeField] private GameObject explosionFX;
    [SerializeField] private NecromancerCurse necromancerCursePrefab;

    /// <summary>
    /// Counts the souls gathered so far; the cap check and ApplyAmplifyDamageAtNewLevel both read
    /// it.
    /// </summary>
    private int soulCount;
    private bool isFirstNecromancer;

    private int reducedDamageResistanceMaxCount;

    public Necromancer()
    {
    }

    public override void Init(int level, Stats additionalStats)
    {
        heroClass = GameContants.HeroClass.Necromancer.Value;
        base.Init(level, additionalStats);

        // Passed to every curse as its maximum reduced time.
        reducedDamageResistanceMaxCount = 10;
        soulCount = 0;
        // Init clears the flag, so SetIsFirstNecromancer must be called after Init for the
        // explosion and the curses to happen.
        isFirstNecromancer = false;
        chargeGameObject.SetActive(false);
        chargeCountText.GetComponent<Renderer>().sortingLayerName = "effect";
    }

    protected override void ApplyStatFromSkill() {
        HeroData heroData = GetHeroData();

        Stats statsFromSkill = Stats.CreateBasedStats();

        //+ min/max dmg
        int skillLevel = heroData.GetSkillLevel(1);
        // Both bounds scale from the current max attack values before statsFromSkill is added: 40
        // minimum attack at 15% adds 6.
        float minAttackBonus = GetMinDamageBonus(skillLevel);
        float maxAttackBonus = GetMaxDamageBonus(skillLevel);
        statsFromSkill.minAttack.Set(minAttackBonus, minAttackBonus);
        statsFromSkill.maxAttack.Set(maxAttackBonus, maxAttackBonus);

        //+ hp
        skillLevel = heroData.GetSkillLevel(2);
        float healthBonus = GetHealthBonus(skillLevel);
        statsFromSkill.health.Set(healthBonus, healthBonus);

        currentStats.Add(statsFromSkill);
    }

    public int GetReducedDamageResistanceMaxCount() {
        return reducedDamageResistanceMaxCount;
    }

    public override void OnMovedToNewDungeon() {
        base.OnMovedToNewDungeon();
    }

    public override void OnArrivedToNewDungeon() {
        base.OnArrivedToNewDungeon();
        //set debuff
        if(isFirstNecromancer && IsSkillUnlocked(3)) {
            AddCurseToEnemy();
        }
    }

    public override void OnDie() {
        base.OnDie();
        GameplayManager.Instance.UpdateFirstNecromancer();
    }

    public override void OnReset() {
        base.OnReset();
        soulCount = 0;
    }

    public override float OnEnemyDied(Unit deadEnemy) {
        // A dead necromancer returns 0 before the base handler runs, so it gains no souls and
        // triggers no explosion.
        if(IsDead()) {
            return 0;
        }

        base.OnEnemyDied(deadEnemy);

        //soul
        if(!reachMaxSoul() && IsSkillUnlocked(3)) {
            soulCount++;
            chargeCountText.text = soulCount.ToString();
            Debug.Log(string.Format("before min:{0}, max:{1}", currentStats.minAttack.Max, currentStats.maxAttack.Max));
            // Each soul applies the skill 0 soul bonus once more, through ModifyPercentage, to
            // both attack bounds.
            currentStats.minAttack.ModifyPercentage(GetSoulDamageBonus());
            currentStats.maxAttack.ModifyPercentage(GetSoulDamageBonus());
            Debug.Log(string.Format("after min:{0}, max:{1}", currentStats.minAttack.Max, currentStats.maxAttack.Max));
        }

        //Check explosion
        if(isFirstNecromancer && IsSkillUnlocked(0)) {
            Debug.Log("explode: ");
            bool canExplode = ExplodeDeadEnemy();
            // Returns 0.2 when a target was found for the explosion, otherwise 0.
            return canExplode ? 0.2f : 0;
        }

        return 0;
    }

    private bool ExplodeDeadEnemy() {
        // Keeps the non-null living monsters, shuffles them by ordering on fresh GUIDs, and takes
        // one, so the target is random among them.
        var monsterUnits = GameplayManager.Instance.monsters.Cast<Unit>().ToList();
        monsterUnits = monsterUnits.FindAll((monster) => {
            return monster != null && !monster.IsDead();
        }).OrderBy(a => Guid.NewGuid()).Take(1).ToList();

        Debug.Log("monsters: " + monsterUnits.Count);
        if(monsterUnits.Count > 0) {
            var monster = monsterUnits[0];
            // The damage, the effect and the damage number all run in the sequence callback, so a
            // true return only reports that a target was chosen.
            Sequence mySequence = DOTween.Sequence();

            mySequence.AppendCallback(() => {
                GameObject explosionGO = Instantiate(explosionFX, monster.transform.position, Quaternion.identity);

                DamageValue dmgValue = GetExplosionDamage();
                var realDamage = monster.ApplyDamage(dmgValue.GetDamage());
                GameplayManager.CreateNumber(monster, realDamage, dmgValue.IsCrit(), new Color(255, 0, 0));
                Debug.Log("explode: " + dmgValue);
            });

            mySequence.Play();

            return true;
        }

        return false;

    }

    private DamageValue GetExplosionDamage() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        float minDamage = GetMinExplosionDamageBonus(skillLevel);
        float maxDamage = GetMaxExplosionDamageBonus(skillLevel);

        // The float Range includes both ends, and the cast to long drops the fraction, so a roll
        // of 17.8 deals 17.
        var dmg = UnityEngine.Random.Range(minDamage, maxDamage);
        return new DamageValue((long)dmg, 0, 0);
    }

    /// <summary>
    /// set this hero to be first necromancer
    /// will be called when the hero created or loaded from file
    /// </summary>
    public void SetIsFirstNecromancer() {
        isFirstNecromancer = true;
    }

    private bool reachMaxSoul() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        // Example: a cap of 10 at the current level means the tenth soul reports full and later
        // kills add none.
        return skillLevel < 0 ? false : soulCount >= maxSoulCount[skillLevel];
    }

    /// <summary>
    /// Gets the max soul count based on current skilllevel
    /// </summary>
    /// <returns>The max soul count.</returns>
    private int GetMaxSoulCount() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        return GetMaxSoulCount(skillLevel);
    }

    private float GetSoulDamageBonus() {
        var skillLevel = GetHeroData().GetSkillLevel(0);
        return skillLevel < 0 ? 0 : soulDamageBonuses[skillLevel];
    }

    private float GetAmplifyDamage() {
        var skillLevel = GetHeroData().GetSkillLevel(3);
        return skillLevel < 0 ? 0 : amplifyDamageBonuses[skillLevel];
    }

    /// <summary>
    /// Returns 0 for a negative level, otherwise the cap stored for that level.
    /// </summary>
    public int GetMaxSoulCount(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        return skillLevel < 0 ? 0 : maxSoulCount[skillLevel];
    }

    public float GetSoulDamageBonus(int skillLevel) {
        return skillLevel < 0 ? 0 : soulDamageBonuses[skillLevel];
    }

    public float GetAmplifyDamage(int skillLevel) {
        return skillLevel < 0 ? 0 : amplifyDamageBonuses[skillLevel];
    }

    private void ApplyAmplifyDamageAtNewLevel() {
        if(!isFirstNecromancer) {
            return;
        }

        // Scales with souls: an amplify value of 2 with 5 souls lowers each monster's damage
        // reduction maximum by 10.
        float amplifyDamage = GetAmplifyDamage() * soulCount;
        foreach(Monster monster in GameplayManager.Instance.monsters) {
            monster.currentStats.damageReduction.ModifyMax(-amplifyDamage);
            Debug.Log("amplify: " + monster.currentStats.damageReduction.Max);
        }
    }

    private void AddCurseToEnemy() {
        foreach(Monster monster in GameplayManager.Instance.monsters) {
            CreateCurse(monster);
        }
    }

    private void CreateCurse(Unit target) {
        Debug.Log("add curse");
        NecromancerCurse necromancerCurse = Instantiate<NecromancerCurse>(necromancerCursePrefab);
        // Each monster gets its own curse instance, set up with the reduced-time cap and the skill
        // 3 amplify value current when it is created.
        necromancerCurse.SetMaxReducedTime(reducedDamageResistanceMaxCount);
        necromancerCurse.SetReducedDamage(GetAmplifyDamage());
        target.AddAfterGotAttackedPassive(necromancerCurse, true);
    }

    private void ApplyAmplifyDamage() {
        if(!isFirstNecromancer) {
            return;
        }

        // Unlike ApplyAmplifyDamageAtNewLevel, this applies the reduction once, whatever the soul
        // count.
        float amplifyDamage = GetAmplifyDamage();
        foreach(Monster monster in GameplayManager.Instance.monsters) {
            monster.currentStats.damageReduction.ModifyMax(-amplifyDamage);
            Debug.Log("amplify: " + monster.currentStats.damageReduction.Max.ToString("0.00"));
        }
    }

    public float GetHealthBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }

        float finalHealth = currentStats.health.Max*percentageBonusHp[skillLevel]/100f;
        finalHealth = Mathf.Ceil(finalHealth);

        return finalHealth;
    }

    /// <summary>
    /// Same formula as GetMinDamageBonus, reading percentageDamageBonus rather than
    /// soulDamageBonuses.
    /// </summary>
    public float GetMinSoulDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.minAttack.Max*percentageDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMaxSoulDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.maxAttack.Max*percentageDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMinDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.minAttack.Max*percentageDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMaxDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.maxAttack.Max*percentageDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMinExplosionDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        // Explosion bounds scale from the max attack values: minimum attack 40 and maximum attack
        // 60 at 50% give 20 to 30.
        float dmg = currentStats.minAttack.Max*explosionDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }

    public float GetMaxExplosionDamageBonus(int skillLevel) {
        if(skillLevel < 0) {
            return 0;
        }
        float dmg = currentStats.maxAttack.Max*explosionDamageBonus[skillLevel]/100f;
        return Mathf.Ceil(dmg);
    }
}
