/*
 * Runs the Minotaur boss's turn. While hitCount is below 4 it dashes at one hero. Otherwise it
 * roars: hitCount goes to 0, the dungeon shakes, every living hero takes 85% of basic damage, and
 * survivors get a DamageReductionDebuff. Both paths end in NextTurn. CastAfterAttackPassive is
 * called as soon as either path is scheduled, before its animation finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class MinotaurAttack : Attack
{
    public GameObject roarFX;

    int maxAttackCount = 4;

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);

        if (hitCount >= maxAttackCount)
        {
            performRoarAttack();
		}
        else if (hitCount < maxAttackCount)
        {
            performNormalAttack();
        }

        caster.CastAfterAttackPassive();
    }

    private void performNormalAttack()
    {
        attacking = true;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        // One hero is picked and kept as previousTarget; the callback at the end of the sequence
        // clears it once that hero is dead.
        Unit target = PickTargets(GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];
        previousTarget = target;

        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        Sequence sequence = DOTween.Sequence();
        sequence
                .Append(caster.transform.DOMove(target.transform.position, this.moveTime)
                .OnComplete(() => ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage())))
                .Append(caster.transform.DOMove(castPosition, this.moveTime));
        // Runs only after the return move, so the next turn never starts while the Minotaur is
        // still moving.
        sequence.AppendCallback(() => {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });

        sequence.Play();
    }

    private void performRoarAttack()
    {
        // Resetting first makes the count start over after every roar.
        hitCount = 0;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);

        Sequence sequence = DOTween.Sequence();

        // Moving to its own position does not move the caster; it waits moveTime before the roar's
        // effects fire.
        sequence
                .Append(caster.transform.DOMove(caster.transform.position, this.moveTime)
                .OnComplete(() => {
                    GameplayManager.Instance.dungeon.Shake(0.5f, 1);

                    CreateFXImpact(caster, roarFX);
                    List<Unit> Targets = GameplayManager.Instance.heroes.Cast<Unit>().ToList();
                    foreach (Unit target in Targets)
                    {
                        if (target.IsDead())
                        {
                            continue;
                        }
                        // A fresh DamageValue is taken for each hero, so the scaling below never
                        // compounds.
                        DamageValue damage = caster.GetCurrentStats().GetBasicDamage();
                        // Damage is 85% of basic damage, truncated to int; for example, 300
                        // becomes 255.
                        int finalDamage = (int) (damage.GetDamage() * 0.85f);
                        damage.SetDamage(finalDamage);
                        
                        bool died = ApplyDamageToTarget(target, damage);

                        if (!died)
                        {
                            // Only survivors are debuffed, with arguments 10.0 and 2. Every hero
                            // must carry a DamageReductionDebuff component.
                            target.GetComponent<DamageReductionDebuff>().Activate(10.0f, 2);
                        }
                    }
        }));

		// The turn handover is delayed by moveTime plus 0.15 s after the roar callback.
		sequence
				.AppendCallback(() => GameplayManager.Instance.NextTurn(moveTime + GameContants.Values.NEXT_TURN_DELAY));

		sequence.Play();
    }

}
