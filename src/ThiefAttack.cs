/*
 * Runs the Thief's melee turn, choosing between a single strike and a double strike. Every landed
 * strike advances a shared counter. Once the counter reaches 13, the next turn is forced into a
 * double strike whose second hit either adds bonus damage or heals the Thief, and the counter
 * starts over. The double strike dashes in, hits and returns, and it lands a second hit after a
 * delay if the target survived the first. The turn is handed on when the whole dash sequence
 * completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ThiefAttack : Attack
{
    enum SinisterSlashBonusType
    {
        DamageBonus, HealBonus
    }

    private float doubleAttackChance;
    private int bonusSinisterSlashCount;
    private int bonusSinisterSlashCountMax;

    [HideInInspector]
    public float bonusDoubleAttackDamage = 1f;
    [HideInInspector]
    public float bonusDoubleAttackDamageRatio = 70f;

    private Thief thief;
    private int maxAttackCount = 2;

    public override void Init(Unit caster)
    {
        base.Init(caster);
        // Init must run before AttackTarget, because the Thief cast and the chance read here feed
        // CanDoDoubleAttack.
        thief = (Thief)caster;
        doubleAttackChance = thief.GetFinalSinisterSlashChanceBonus();
        bonusSinisterSlashCount = 0;
        // Thirteen landed strikes are needed before a bonus Sinister Slash is guaranteed.
        bonusSinisterSlashCountMax = 13;
    }

    private void LogAttackCount()
    {
        Debug.Log("count: " + bonusSinisterSlashCount);
    }

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);
        attacking = true;
        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);

        if (CanDoDoubleAttack())
        {
            CastDoubleAttack();
        }
        else
        {
            CastSingleAttack();
        }
        // Called right after the tweens start, so after-attack passives run before either strike
        // has landed.
        caster.CastAfterAttackPassive();
    }

    private void CastSingleAttack()
    {
        Vector3 originPosition = caster.transform.position;

        RotateCasterToTarget(caster, previousTarget);
        Sequence seq = DOTween.Sequence();
        // Damage and the counter step happen on contact, at the end of the dash.
        seq.Append(caster.transform.DOMove(previousTarget.transform.position, moveTime).OnComplete(delegate
        {
            IncreaseSinisterSlashBonusCount();
            ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());
        }));

        seq.Append(caster.transform.DOMove(originPosition, moveTime));
        seq.AppendCallback(delegate ()
        {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });
        seq.Play();
    }

    private void CastDoubleAttack()
    {
        currentAttackCount = 0;
        Vector3 originPosition = caster.transform.position;

        RotateCasterToTarget(caster, previousTarget);

        Sequence seq = DOTween.Sequence();
        seq.Append(caster.transform.DOMove(previousTarget.transform.position, moveTime).OnComplete(delegate
        {
            IncreaseSinisterSlashBonusCount();
            ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());
            // The second hit is scheduled only if the first did not kill the target.
            if (!previousTarget.IsDead())
            {
                Sequence doubleAttackSeq = DOTween.Sequence();
                doubleAttackSeq.AppendCallback(delegate
                {
                    bool doBonusDamage = false;
                    if (CanCastBonusSinisterSlash())
                    {
                        // The counter is cleared before this hit counts itself, so it restarts at
                        // 1 after a bonus.
                        ResetSinisterSlashBonusCount();
                        // Compares health ratios. A Thief at 0.6 against a target at 0.4 gets
                        // bonus damage; a Thief at 0.3 against a target at 0.5 heals instead.
                        if (GetSinisterSlashBonusType(previousTarget).Equals(SinisterSlashBonusType.DamageBonus))
                        {
                            doBonusDamage = true;
                        }
                        else
                        {
                            caster.Heal(GetHealValue());
                        }
                        Debug.Log("cast bonus double attack");
                    }
                    IncreaseSinisterSlashBonusCount();
                    ApplyDamageToTarget(previousTarget, GetDoubleAttackDamage(doBonusDamage));
                });
                // The second strike lands 0.25s after the first, by which time the caster's return
                // move (moveTime, at most 0.18s) has ended.
                doubleAttackSeq.SetDelay(0.25f);
                doubleAttackSeq.Play();
            }
        }));

        // Append returns the sequence, so this OnComplete belongs to the whole sequence and runs
        // after the return leg. NextTurn is passed 0.25s, the same span as the second hit's delay.
        seq.Append(caster.transform.DOMove(originPosition, moveTime)).OnComplete(delegate
        {
            GameplayManager.Instance.NextTurn(0.25f);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });
        seq.Play();
    }

    private SinisterSlashBonusType GetSinisterSlashBonusType(Unit target)
    {
        bool damageBonus = caster.currentStats.health.Ratio >= target.currentStats.health.Ratio;
        return damageBonus ? SinisterSlashBonusType.DamageBonus : SinisterSlashBonusType.HealBonus;
    }

    private void IncreaseSinisterSlashBonusCount()
    {
        bonusSinisterSlashCount++;
    }

    private void ResetSinisterSlashBonusCount()
    {
        bonusSinisterSlashCount = 0;
    }

    private bool CanCastBonusSinisterSlash()
    {
        return bonusSinisterSlashCount >= bonusSinisterSlashCountMax;
    }

    private bool CanDoDoubleAttack()
    {
        int skillLevel = thief.GetHeroData().GetSkillLevel((int)Skill.SkillSlot.FIRST_SKILL);
        // A negative first-skill level disables double strikes, even when the counter is full.
        if (skillLevel < 0)
        {
            return false;
        }

        // The int overload of Range excludes the upper bound, so rand is 1 to 100. A chance of 25
        // succeeds when rand is 25 or less, and a full counter forces success.
        int rand = UnityEngine.Random.Range(1, 101);
        return rand <= doubleAttackChance || CanCastBonusSinisterSlash();
    }

    private float GetHealValue()
    {
        int skillLevel = thief.GetHeroData().GetSkillLevel((int)Skill.SkillSlot.FORTH_SKILL);
        float heal = thief.GetHealBonus(skillLevel);
        // Rounded up, so a heal of 12.2 becomes 13.
        return Mathf.Ceil(heal);
    }

    private DamageValue GetDoubleAttackDamage(bool withBonus)
    {
        int doubleStrikelevel = thief.GetHeroData().GetSkillLevel((int)Skill.SkillSlot.FIRST_SKILL);
        float baseMinDamage = thief.GetMinDoubleStrikeDamage(doubleStrikelevel);
        float baseMaxDamage = thief.GetMaxDoubleStrikeDamage(doubleStrikelevel);

        if (withBonus)
        {
            int sinisterSlashLevel = thief.GetHeroData().GetSkillLevel((int)Skill.SkillSlot.FORTH_SKILL);
            float minDamageBonus = thief.GetMinDoubleStrikeDamageBonus(sinisterSlashLevel);
            float maxDamageBonus = thief.GetMaxDoubleStrikeDamageBonus(sinisterSlashLevel);
            baseMinDamage = baseMinDamage + minDamageBonus;
            baseMaxDamage = baseMaxDamage + maxDamageBonus;
        }

        float damage = UnityEngine.Random.Range(baseMinDamage, baseMaxDamage);
        // The cast to long drops the fraction. The critical values come from the stats' Max.
        return new DamageValue((long)damage, caster.GetCurrentStats().criticalChance.Max, caster.GetCurrentStats().criticalDamage.Max);
    }
}
