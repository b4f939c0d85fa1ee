/*
 * Runs the Troll boss's turn. While hitCount is below 5 it dashes at one hero. Otherwise it
 * stomps: hitCount goes to 0, the Troll jumps onto the centre of its own grid cell, the dungeon
 * shakes, and every living hero takes the damage GetBasicDamage returns for 0.8. Both paths end in
 * NextTurn.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class TrollAttack : Attack
{
    public GameObject stompFX;

    int maxAttackCount = 5;

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);

        if (hitCount >= maxAttackCount)
        {
            performStomAttack();
		}
        else if (hitCount < maxAttackCount)
        {
            performNormalAttack();
        }
    }

    private void performNormalAttack()
    {
        attacking = true;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        Unit target = PickTargets(GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];
        // Remembered so the stomp can face the last hero hit; cleared in the end callback once
        // that hero is dead.
        previousTarget = target;

        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        Sequence sequence = DOTween.Sequence();
        sequence
                .Append(caster.transform.DOMove(target.transform.position, this.moveTime)
                .OnComplete(() => ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage())))
                .Append(caster.transform.DOMove(castPosition, this.moveTime));
        sequence.AppendCallback(() => {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });

        sequence.Play();
    }

    private void performStomAttack()
    {
        hitCount = 0;
        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);

        // Faces the hero from the last normal attack, because the stomp has no target of its own.
        RotateCasterToTarget(caster, previousTarget);

        Sequence sequence = DOTween.Sequence();

        // The landing point is the world position of the grid cell at caster.cellPosition. The
        // Troll lands on its own cell, so no return move follows.
        var landingCell = GameplayManager.Instance.dungeon.grid[caster.cellPosition];
        var landingPosition = landingCell.transform.position;
        
        sequence
                .Append(caster.transform.DOJump(landingPosition, 3, 1, this.moveTime)
                .OnComplete(() => {
                    GameplayManager.Instance.dungeon.Shake(0.5f, 1);

                    // Iterates the heroes list directly and skips the dead.
                    foreach(Unit target in GameplayManager.Instance.heroes)
                    {
                        if (target.IsDead())
                        {
                            continue;
                        }
                        ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage(0.8f));
                    }
                }));

        // The turn handover is delayed by moveTime plus 0.15 s after the stomp lands.
        sequence
                .AppendCallback(() => GameplayManager.Instance.NextTurn(moveTime + 0.15f));

        sequence.Play();
    }
}
