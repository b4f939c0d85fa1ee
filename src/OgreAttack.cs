/*
 * Runs the Ogre boss's turn. Each normal attack raises hitCount and dashes at one hero, playing an
 * impact sound if it exists. Once hitCount reaches 3, the next turn is a stun jump: hitCount goes
 * back to 0, the Ogre jumps onto one hero for 15% of basic damage, the dungeon shakes, and a
 * surviving hero is stopped for 2 with a stun sound. The Ogre then jumps back and calls NextTurn.
 * CastAfterAttackPassive runs once either path is scheduled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class OgreAttack : Attack
{
    [SerializeField]
    public GameObject stompFX;
    [SerializeField]
    public string soundFXStunImpact;

    int maxAttackCount = 3;

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);

        // performNormalAttack raises hitCount and performStunAttack sets it back to 0, so the
        // counter alternates between the two paths.
        if (hitCount >= maxAttackCount)
        {
            performStunAttack();
        }
        else if (hitCount < maxAttackCount)
        {
            performNormalAttack();
        }

        caster.CastAfterAttackPassive();
    }

    private void performNormalAttack()
    {
        // The counter is raised here, when the attack is chosen; ApplyDamageToTarget raises it
        // again when the hit lands.
        hitCount++;
        attacking = true;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        Unit target = PickTargets(GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];
        previousTarget = target;

        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        Sequence sequence = DOTween.Sequence();
        sequence
                .Append(caster.transform.DOMove(target.transform.position, this.moveTime)
                .OnComplete(() => {
                    ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage());
                    // The sound is played only if SoundManager knows the name, so an unset name is
                    // skipped.
                    if (SoundManager.Instance.SoundExists(soundFXImpact))
                    {
                        SoundManager.Instance.Play(soundFXImpact);
                    }
                }))
                .Append(caster.transform.DOMove(castPosition, this.moveTime));
        // Runs after the return move; a dead previousTarget is cleared here.
        sequence.AppendCallback(() => {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });

        sequence.Play();
    }

    private void performStunAttack()
    {
        hitCount = 0;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        // The stun target comes from PickTarget, not from previousTarget.
        Unit target = PickTarget(GameplayManager.Instance.heroes.Cast<Unit>().ToList());

        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        Sequence sequence = DOTween.Sequence();

        sequence
                .Append(caster.transform.DOJump(target.transform.position, 3, 1, this.moveTime)
                .OnComplete(() => {
                    GameplayManager.Instance.dungeon.Shake(0.5f, 1);

                    DamageValue damage = caster.currentStats.GetBasicDamage();
                    // Damage is 15% of basic damage, truncated to long; for example, 400 becomes
                    // 60.
                    damage.SetDamage((long)(damage.GetDamage() * 0.15f));
                    bool died = ApplyDamageToTarget(target, damage);

                    if (!died)
                    {
                        // Only survivors are stopped, so every hero must carry a Stunable
                        // component.
                        target.GetComponent<Stunable>().ActivateStop(2);

                        if (SoundManager.Instance.SoundExists(soundFXStunImpact))
                        {
                            SoundManager.Instance.Play(soundFXStunImpact);
                        }
                    }
                }));

        // Moves back to the starting position after the landing callback.
        sequence
                .Append(caster.transform.DOMove(castPosition, this.moveTime));
        sequence
                .AppendCallback(() => GameplayManager.Instance.NextTurn(moveTime + GameContants.Values.NEXT_TURN_DELAY));

        sequence.Play();
    }
}
