using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;

/// <summary>
/// Ogre alternates normal attacks with a jumping stun attack once enough normal attacks have been
/// counted.
/// </summary>
public class OgreAttack : Attack {

    [SerializeField]
    public GameObject stompFX;
    [SerializeField]
    public string soundFXStunImpact;

    private int maxAttackCount = 3;

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        // With a max of 3, three normal attacks run first and the fourth call performs the stun
        // attack, which resets the count to 0.
        if (attackCount >= maxAttackCount) {
            performStunAttack ();
        } else if (attackCount < maxAttackCount) {
            performNormalAttack ();
        }

        caster.CastAfterAttackPassive ();
    }

    private void performNormalAttack() {
        // The count is raised before the tween runs, so the next call already sees the new value
        // even if this animation has not finished.
        attackCount++;

        attacking = true;
        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);
        // Takes the first of one picked hero; an empty hero list would make indexing throw.
        previousTarget = PickTargets (GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];

        Vector3 initialPos = caster.transform.position;

        RotateCasterToTarget (caster, previousTarget);

        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(caster.transform.DOMove(previousTarget.transform.position, moveTime)
                .OnComplete(() => {

                    ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());

                    if (SoundManager.Instance.SoundExists(soundFXImpact)) {
                        SoundManager.Instance.Play(soundFXImpact);
                    }
                }))

            .Append(caster.transform.DOMove (initialPos, moveTime))
            .AppendCallback (() => {
                // The turn is handed on before the dead check, so the next unit may start while
                // this callback is still finishing.
                GameplayManager.Instance.NextTurn(0.15f);

                if (previousTarget.IsDead()) {
                    previousTarget = null;
                }
            });
        sequence.Play ();
    }

    private void performStunAttack() {
        attackCount = 0;

        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);
        Unit target = PickTarget (GameplayManager.Instance.heroes.Cast<Unit>().ToList());

        Vector3 initialPos = caster.transform.position;

        RotateCasterToTarget (caster, target);

        Sequence sequence = DOTween.Sequence();
        sequence
            .Append(caster.transform.DOJump(target.transform.position, 3, 1, moveTime)
                .OnComplete(() => {
                    GameplayManager.Instance.dungeon.Shake(0.5f, 1);

                    DamageValue damage = caster.currentStats.GetBasicDamage();
                    // The stun hit deals 15% of basic damage, truncated to a whole number, e.g.
                    // 100 becomes 15.
                    damage.SetDamage((long) (damage.GetDamage() * 0.15f));
                    bool is_dead = ApplyDamageToTarget(target, damage);

                    // Only a target that survives the hit gets stunned for 2 and plays the stun
                    // sound.
                    if (!is_dead) {
                        target.GetComponent<Stunable>().ActivateStop (2);

                        if (SoundManager.Instance.SoundExists(soundFXStunImpact)) {
                            SoundManager.Instance.Play(soundFXStunImpact);
                        }
                    }
                }))
            .Append(caster.transform.DOMove (initialPos, moveTime))
            .AppendCallback (() => {
                // The delay adds moveTime on top of the 0.15 used by normal attacks.
                GameplayManager.Instance.NextTurn(moveTime + 0.15f);
            });
        sequence.Play ();
    }
}
