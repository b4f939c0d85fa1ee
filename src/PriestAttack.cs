/*
 * Runs the Priest's ranged turn. It heals when the Priest reports enough charge and adds one
 * charge. It then plays a timed sequence that shows the cast effect, applies basic damage to the
 * target and hands the turn on, clearing the target if it died.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class PriestAttack : RangeAttack
{
    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);
        attacking = true;
        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);


        RotateCasterToTarget(caster, previousTarget);

        Priest priest = (Priest)caster;
        if (priest.CanHeal())
        {
            priest.Heal();
        }
        // Incremented on every attack, whether or not a heal happened this turn.
        priest.ChargeCount++;

        Sequence seq = DOTween.Sequence();
        // Each step tweens the caster to the position it already holds, so the caster stays put
        // and each step only acts as a timed wait. The waits are moveTime before the effect, 0.05s
        // before the damage, then NEXT_TURN_DELAY before the turn passes.
        seq.Append(caster.transform.DOMove(caster.transform.position, moveTime).OnComplete(delegate
        {
            CreateCastEffect();
        }));
        seq.Append(caster.transform.DOMove(caster.transform.position, 0.05f).OnComplete(delegate
        {
            ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());

        }));
        seq.Append(caster.transform.DOMove(caster.transform.position, GameContants.Values.NEXT_TURN_DELAY).OnComplete(delegate
        {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        }));
        seq.Play();
    }

    private float GetHealDelay()
    {
        float delay = 0f;
        List<Hero> heroes = GameplayManager.Instance.heroes;
        foreach (Hero hero in heroes)
        {
            if (!hero.IsDead())
            {
                // Each living hero adds 0.1s, so three heroes alive give 0.3s.
                delay += 0.1f;
            }
        }
        return delay;
    }

    private bool CanHeal()
    {
        Priest priest = (Priest)caster;
        return priest.ChargeCount >= priest.RequiredChargeForHeal;
    }

    private Hero GetLowestHpHero()
    {
        List<Hero> heroes = GameplayManager.Instance.heroes;
        // Heroes are sorted by health ratio, lowest first. The first living one is returned, or
        // null when all are dead.
        foreach (Hero hero in heroes.OrderBy(o => o.currentStats.health.Ratio).ToList())
        {
            if (!hero.IsDead())
            {
                return hero;
            }
        }
        return null;
    }
}
