/*
 * A shield passive that, while enabled, raises its unit's maximum damage reduction and reflects a
 * flat amount of damage at the first living attacker, then switches itself off. Init enables it.
 * Switching it off removes the reduction bonus and, when health bonuses are on, grants extra
 * health up to a capped number of times. Reset clears that count so the bonuses can be earned
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TemplarShield : PassiveAfterGotAttacked
{
    public SpriteRenderer sprite;

    private float damageReductionBonus;
    private float reflectDamage;

    private bool hasHealthBonus;
    private float healthBonus;
    private float totalHealthBonus;

    private int bonusFromShieldMaxCount;
    private int bonusFromShieldCount;
    private bool enable;

    public override void Init(Unit caster, bool setUnitAsParent)
    {
        bonusFromShieldCount = 0;
        // SetEnable reads caster.currentStats, so it runs after base.Init. The reduction bonus
        // must already be set here, because the amount added now is the amount that disabling
        // later subtracts.
        base.Init(caster, setUnitAsParent);
        SetEnable(true);
    }

    public void SetBonusFromShieldMaxCount(int bonusFromShieldMaxCount)
    {
        this.bonusFromShieldMaxCount = bonusFromShieldMaxCount;
    }

    public void SetDamageReductionBonus(float bonus)
    {
        damageReductionBonus = bonus;
    }

    public void SetReflectDamageBonus(float bonus)
    {
        reflectDamage = bonus;
    }

    public void SetHealthBonus(float bonus)
    {
        healthBonus = bonus;
    }

    public void SetHasHealthBonus(bool hasHealthBonus)
    {
        this.hasHealthBonus = hasHealthBonus;
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the shield while disabled. Unity then stops calling Update on it until
        // SetEnable(true) reactivates it.
        if (!enable)
        {
            gameObject.SetActive(false);
        }

        if (caster != null)
        {
            if (!caster.IsDead())
            {
                transform.position = caster.transform.position;
            }
            else
            {
                // Death hides the shield directly instead of calling SetEnable, so no health bonus
                // is granted on death.
                enable = false;
                gameObject.SetActive(false);
            }
        }
    }

    public override bool CanCast()
    {
        // Cast turns the shield off, so this gate allows one reflection per enabling.
        return enable;
    }

    public override void Cast(List<Unit> additionTargets)
    {
        base.Cast(additionTargets);
        Unit attacker = additionTargets[0];
        // A missing or dead attacker leaves the shield enabled, so it still counts for the next
        // hit.
        if (attacker == null || attacker.IsDead())
        {
            return;
        }

        // The reflection waits a random 0 to 0.15s. The number shown is what ApplyDamage returns,
        // not the raw reflectDamage.
        float reflectDelay = UnityEngine.Random.Range(0f, 0.15f);
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(delegate
        {
            SoundManager.Instance.Play("BlockShieldMetal02");
            float reflectedDamage = attacker.ApplyDamage(reflectDamage);
            GameplayManager.CreateNumber(attacker, (int)reflectedDamage, false, new Color(255, 0, 0));
        });
        seq.SetDelay(reflectDelay);
        seq.Play();

        // Disabling happens at once, before the delayed reflection lands.
        SetEnable(false);
    }

    public void SetEnable(bool enable)
    {
        gameObject.SetActive(enable);
        this.enable = enable;

        if (enable)
        {
            // Enabling and disabling add and subtract the same damageReductionBonus, so they must
            // alternate for the maximum to return to its starting value.
            caster.currentStats.damageReduction.ModifyMax(damageReductionBonus);
        }
        else
        {
            caster.currentStats.damageReduction.ModifyMax(-damageReductionBonus);
            if (hasHealthBonus)
            {
                GiveBonusHealth();
            }
        }
    }

    private void GiveBonusHealth()
    {
        // Bonuses are granted while the count is 0 through bonusFromShieldMaxCount - 1, i.e. max
        // times.
        if (bonusFromShieldCount >= bonusFromShieldMaxCount)
        {
            return;
        }

        UnityEngine.Debug.Log($"{bonusFromShieldCount}_before give health: {caster.currentStats.health.Current}:{caster.currentStats.health.Max}");
        // Both arguments receive healthBonus. With a max count of 3, only the first three disables
        // after Init or Reset grant it.
        caster.currentStats.health.Modify(healthBonus, healthBonus);
        UnityEngine.Debug.Log($"{bonusFromShieldCount}_before give health: {caster.currentStats.health.Current}:{caster.currentStats.health.Max}");
        totalHealthBonus += healthBonus;
        bonusFromShieldCount++;
    }

    public override void Reset()
    {
        totalHealthBonus = 0;
        bonusFromShieldCount = 0;
    }
}
