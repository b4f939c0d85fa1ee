/*
 * Fires an arrow from the archer at the current target and scores damage as a random attack roll
 * plus a bonus per grid cell of distance, with a one-off bonus whenever a charge meter is full.
 * The meter grows on every shot by distance times the archer's per-distance rate. It also grows
 * after impact by a per-crit amount when the hit was critical. Damage is computed before the
 * charge from the current shot is added, so a meter that reaches 100 on this shot only pays out on
 * the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using System.Linq;

public class ArcherAttack : ProjectileAttack {

    [HideInInspector] public float bonusCriticalDamage;
    [HideInInspector] public float bonusHeal;
    [HideInInspector] public float bonusHealFromMissingHealth;

    // state
    private int maxAttackCount;
    private float bonusAttackPerDistance;
    private int chargeCount;

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        RotateCasterToTarget(caster, previousTarget);

        GameObject projectile = Instantiate<GameObject> (projectilePrefab, caster.transform.position, Quaternion.identity);

        // Calc angle
        Vector3 targetDirection = previousTarget.transform.position - projectile.transform.position;

        // Forward is +z and the up axis is the target direction, so the projectile's up side
        // points at the target in the 2D plane.
        projectile.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1), targetDirection);

        RectPoint casterPos = caster.cellPosition;
        RectPoint targetPos = previousTarget.cellPosition;

        // Distance in grid cells. Three cells apart gives 3, which feeds both the damage bonus and
        // the charge added below.
        int distance = casterPos.DistanceFrom(targetPos);
        // Damage, including any crit roll, is fixed now, before the arrow moves.
        DamageValue damage = GetAttackDamage(distance, previousTarget.currentStats.GetMissingHealth());

        Archer archer = (Archer)caster;
        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(projectile.transform.DOMove(previousTarget.transform.position, GameContants.GetValueConstant (GameContants.Values.ARROW_SPEED))
                .OnComplete(() => {
                    Destroy(projectile);

                    ApplyDamageToTarget(previousTarget, damage);
                    caster.CastAfterAttackPassive ();

                    // Crit charge is added only after impact, so it also counts toward the next
                    // shot rather than this one.
                    if (damage.IsCrit()) {
                        AddCharge(archer.GetChargePerCrit());
                    }
                }))
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(0.08f);

                if (previousTarget.IsDead()) {
                    // Clearing a dead target lets the next attack choose a new one.
                    previousTarget = null;
                }
            });

        AddCharge(distance * archer.GetChargePerDistance());
        sequence.Play ();
    }

    private DamageValue GetAttackDamage(int distance, float missingHealth) {
        Debug.Log("attackCount: " + attackCount);
        
        Archer archer = (Archer) caster;
        float basicDamage;
        basicDamage = caster.currentStats.GetRandomAttack();
        // With a roll of 20, a bonus of 5 per cell and a distance of 3, the damage is 20 + 5 × 3 =
        // 35.
        basicDamage += archer.GetDistanceBonusDamage(archer.GetSkillLevel()) * distance;

        // A full meter adds the silver-arrow bonus and resets to 0, so any excess is lost. A meter
        // at 130 pays once and drops to 0.
        if (isChargeMax()) {
            float silverArrowBonusDamage = archer.GetFinalSilverArrowBonusDamage();
            Debug.Log("silverArrowDamage: " + silverArrowBonusDamage);
            basicDamage += silverArrowBonusDamage;
            ResetCharge();
        }

        // The float damage is truncated to long. The crit chance and crit multiplier are passed
        // along, so DamageValue decides whether the hit crits.
        return new DamageValue((long)basicDamage, archer.currentStats.criticalChance.Max, archer.currentStats.criticalDamage.Max);
    }

    private void AddCharge(int value) {
        chargeCount += value;
        Debug.Log("chargeCount: " + chargeCount);
    }

    private bool isChargeMax() {
        return chargeCount >= 100;
    }

    private void ResetCharge() {
        chargeCount = 0;
    }
}
