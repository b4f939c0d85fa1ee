/*
 * Ranged caster whose damage is fixed up front, with the druid's bonus for attacking the same
 * target. A chain of stationary tweens works as timers. After moveTime the cast effect plays. 0.05
 * s later the druid gains charge and the damage lands. After NEXT_TURN_DELAY the turn advances and
 * a dead target is cleared.
 */
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class DruidAttack : RangeAttack {

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        attacking = true;
        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);

        RotateCasterToTarget (caster, previousTarget);

        Druid druid = (Druid)caster;
        DamageValue damage = druid.GetAttackDamageWithSameTargetBonus(druid.currentStats.GetBasicDamage());

        Sequence sequence = DOTween.Sequence();
        sequence.Append(caster.transform.DOMove(caster.transform.position, moveTime)
            .OnComplete(() => {
                CreateCastEffect();
            }))

        .Append(caster.transform.DOMove(caster.transform.position, 0.05f)
            .OnComplete(() => {
                // Charge is gained only when the damage is applied, not when the cast begins.
                druid.IncreseChargeCount();    
                ApplyDamageToTarget(previousTarget, damage);
            }))

        .Append(caster.transform.DOMove(caster.transform.position, GameContants.Values.NEXT_TURN_DELAY)
            .OnComplete(() => {
                GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
                if (previousTarget.IsDead()) {
                    previousTarget = null;
                }
            }));
        sequence.Play ();
    }
}
