/*
 * Melee lunge: the caster tweens onto the target, deals basic damage, tweens back to where it
 * started and then advances the turn. Fury state is split between this component and the Barbarian
 * caster. After each hit, if the caster allows fury, the caster's own charge rises while fury is
 * off, and while fury is on the local fury attack count drops. Hits taken feed a separate local
 * charge, two per hit. At maxChargeCount that charge resets, arms three fury attacks and switches
 * fury on in the caster.
 */
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class BarbarianAttack : Attack {

    private int chargeCount;
    private bool enableFury;
    private int furyAttackCount;
    private readonly int maxFuryAttackCount = 3;
    private int maxChargeCount = 10;

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        attacking = true;
        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);

        // The start position is captured before any tween, so the return leg goes back to the
        // original cell.
        Vector3 initialPos = caster.transform.position;

        RotateCasterToTarget(caster, previousTarget);

        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(caster.transform.DOMove(previousTarget.transform.position, moveTime)
                .OnComplete(() => {
                    ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());

                    caster.CastAfterAttackPassive ();

                    if (CanEnableFury()) {
                        if (!IsFuryEnabled()) {
                            IncreaseChargeFromAttack();
                        } else {
                            // Fury is switched off in the caster only on the step that brings the
                            // count to exactly 0. The count must first be armed by
                            // EnableFuryAttack or UpdateChargeCount.
                            UpdateFuryAttack();
                        }
                    }
                }))

            .Append(caster.transform.DOMove (initialPos, moveTime))
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);

                if (previousTarget.IsDead()) {
                    previousTarget = null;
                }
            });
        sequence.Play ();
    }

    private void UpdateBarbarianPassive() {

    }

    /// <summary>
    /// The threshold is checked at once, so setting a value at or above maxChargeCount triggers
    /// fury right away.
    /// </summary>
    public void SetChargeCount(int chargeCount) {
        this.chargeCount = chargeCount;
        UpdateChargeCount();
    }

    public void IncreaseChargeFromAttack() {
        Barbarian barbarian = (Barbarian) caster;
        barbarian.IncreaseChargeCountFromAttack();
    }

    private bool CanEnableFury() {
        Barbarian barbarian = (Barbarian)caster;
        return barbarian.CanEnableFury();
    }

    private bool IsFuryEnabled() {
        Barbarian barbarian = (Barbarian)caster;
        return barbarian.IsFuryEnabled();
    }

    public void IncreaseChargeFromGotAttacked() {
        if (IsFuryEnabled()) {
            return;
        }

        // Five hits taken reach 10 and trigger fury.
        chargeCount += 2;
        UpdateChargeCount();
    }

    public void EnableFuryAttack() {
        furyAttackCount = maxFuryAttackCount;
    }

    private void UpdateChargeCount() {
        // The check uses >=, and the charge resets to 0, so any surplus above the threshold is
        // discarded.
        if (chargeCount >= maxChargeCount) {
            chargeCount = 0;
            furyAttackCount = maxFuryAttackCount;
            enableFury = true;

            Barbarian barbarian = (Barbarian)caster;
            barbarian.SetEnableFury(enableFury);
        }
    }

    private void UpdateFuryAttack() {
        furyAttackCount--;
        if (furyAttackCount == 0) {
            Barbarian barbarian = (Barbarian)caster;
            barbarian.SetEnableFury(false);
        }
    }
}
