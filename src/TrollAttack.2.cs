using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;
using System.Linq;

/// <summary>
/// Troll attacks one hero normally and, once the counter reaches the max of 5, stomps on its own
/// cell and damages every living hero.
/// </summary>
public class TrollAttack : Attack {

    public GameObject stompFX;

    private int maxAttackCount = 5;

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        if (attackCount >= maxAttackCount) {
            performStomAttack ();
        } else if (attackCount < maxAttackCount) {
            performNormalAttack ();
        }
    }

    /// <summary>
    /// This path does not increase attackCount here, so reaching the stomp depends on the counter
    /// being raised elsewhere.
    /// </summary>
    private void performNormalAttack() {
        attacking = true;
        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);
        previousTarget = PickTargets (GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];

        Vector3 initialPos = caster.transform.position;

        RotateCasterToTarget (caster, previousTarget);

        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(caster.transform.DOMove(previousTarget.transform.position, moveTime)
                .OnComplete(() => {
                    ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());
                }))

            .Append(caster.transform.DOMove (initialPos, moveTime))
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(0.15f);

                // Clearing a dead target lets the next pick choose a new hero instead of holding a
                // dead one.
                if (previousTarget.IsDead()) {
                    previousTarget = null;
                }
            });
        sequence.Play ();
    }

    private void performStomAttack() {
        attackCount = 0;

        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);

        Vector3 initialPos = caster.transform.position;

        RotateCasterToTarget (caster, previousTarget);

        Sequence sequence = DOTween.Sequence();

        RectPoint casterCellPos = new RectPoint (caster.cellPosition.X, caster.cellPosition.Y);
        // The jump lands on the caster's own grid cell, so the troll stays in place and there is
        // no return move.
        Vector3 dungeonTargetPos = GameplayManager.Instance.dungeon.grid [caster.cellPosition].transform.position;
        sequence
            .Append(caster.transform.DOJump(dungeonTargetPos, 3, 1, moveTime)
                .OnComplete(() => {
                    GameplayManager.Instance.dungeon.Shake(0.5f, 1);

                    // Dead heroes are skipped so they take no further damage.
                    foreach (Unit u in GameplayManager.Instance.heroes) {
                        if (u.IsDead()) {
                            continue;
                        }
                        // Each living hero takes basic damage scaled by 0.8.
                        ApplyDamageToTarget(u, caster.currentStats.GetBasicDamage(0.8f));
                    }
            }))
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(moveTime + 0.15f);
            });
        sequence.Play ();
    }
}
