/*
 * Fires a projectile at the current target, with damage adjusted by a listener for attacking the
 * same target. The listener must be set through SetDruidProtectorListener before the first attack,
 * since it is used unguarded. When the projectile arrives, it lowers the protector's attack count,
 * is destroyed and applies the precomputed damage. The turn then advances after 0.08 s, and a dead
 * target is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using System.Linq;

public class DruidProtectorAttack : ProjectileAttack {

    private DruidProtector.DruidProtectorListener listener;

    private int maxAttackCount = 4;

    public void SetDruidProtectorListener(DruidProtector.DruidProtectorListener listener) {
        this.listener = listener;
    }

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        RotateCasterToTarget(caster, previousTarget);

        GameObject projectile = Instantiate<GameObject> (projectilePrefab, caster.transform.position, Quaternion.identity);

        // Calc angle
        Vector3 targetDirection = previousTarget.transform.position - projectile.transform.position;

        // The up axis is pointed at the target, so the sprite faces it in the 2D plane.
        projectile.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1), targetDirection);

        // The damage is computed before the projectile moves, so the bonus reflects the state at
        // launch.
        DamageValue damage = listener.OnGetDamageBonusAttackingSameTarget(caster.currentStats.GetBasicDamage());
        Debug.Log("titan attacks");

        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(projectile.transform.DOMove(previousTarget.transform.position, GameContants.GetValueConstant (GameContants.Values.ARROW_SPEED))
                .OnComplete(() => {
                    ((DruidProtector)caster).DecreseAttackCount();
                    Destroy(projectile);

                    ApplyDamageToTarget(previousTarget, damage);
                }))

            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(0.08f);

                if (previousTarget.IsDead()) {
                    previousTarget = null;
                }
            });
        sequence.Play ();
    }
}
