/*
 * Runs the Paladin's melee turn and manages the marks it leaves on the units it hits. AttackTarget
 * dashes the caster to the target and deals basic damage on arrival. It then fires after-attack
 * passives and, when the Paladin allows it, arms or attaches a PaladinMark, before dashing back
 * and handing the turn on. Each mark it creates gets this object as its listener. The mark's
 * enable and destroy events therefore come back here, where they toggle the Paladin's damage
 * reduction bonus and, with skill 3 unlocked, heal the weakest living hero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class PaladinAttack : Attack, PaladinMark.PaladinMarkListener
{
    public PaladinMark markPrefab;
    private int markDetonateCount;

    private List<PaladinMark> paladinMarks = new List<PaladinMark>();
    private List<Unit> attachedUnits = new List<Unit>();

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);
        attacking = true;
        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        // Captured before the tween starts, so the return leg goes back to the spot the dash began
        // from.
        Vector3 originPosition = caster.transform.position;

        RotateCasterToTarget(caster, previousTarget);

        Sequence seq = DOTween.Sequence();
        // The hit is applied in the first leg's OnComplete, so damage, passives and marking happen
        // on contact, before the return move starts.
        seq.Append(caster.transform.DOMove(previousTarget.transform.position, moveTime).OnComplete(delegate
        {
            ApplyDamageToTarget(previousTarget, caster.currentStats.GetBasicDamage());
            caster.CastAfterAttackPassive();
            if (CanCreateMark())
            {
                UpdateMarkOfThisTarget(previousTarget);
            }
        }));

        seq.Append(caster.transform.DOMove(originPosition, moveTime));
        // Runs only after the return leg. A target that died is cleared so the next attack does
        // not aim at it.
        seq.AppendCallback(delegate ()
        {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });
        seq.Play();
    }

    private bool CanCreateMark()
    {
        Paladin paladin = (Paladin) caster;
        return paladin.CanCreateMark();
    }

    private void UpdateMarkOfThisTarget(Unit target)
    {
        // An existing mark is re-armed rather than stacked. SetEnable ignores the call while that
        // mark still has charges left.
        if (target.CheckAfterGotAttackedPassiveExist(typeof(PaladinMark)))
        {
            PaladinMark mark = (PaladinMark) target.GetPassiveAfterGotAttack(typeof(PaladinMark));
            mark.SetEnable(true);
        }
        else
        {
            AttachMark(target);
        }
    }

    private bool DoesThisUnitHaveMark(Unit unit)
    {
        return unit.CheckAfterGotAttackedPassiveExist(typeof(PaladinMark));
    }

    private void AttachMark(Unit unitToBeAttached)
    {
        Paladin paladin = (Paladin)caster;
        PaladinMark mark = Instantiate(markPrefab);
        // Registering this attack as listener is what routes the mark's events to OnMarkEnabled
        // and OnMarkDestroyed below.
        mark.SetPaladinMarkListener(this);
        mark.SetDamageFromhealth(paladin.GetMarkDamageFromHpRatio());
        mark.SetDamage(paladin.GetMinMarkDamageFromDamageRatio(), paladin.GetMaxMarkDamageFromDamageRatio());
        unitToBeAttached.AddAfterGotAttackedPassive(mark, true);
        mark.SetEnable(true);

        Debug.Log("Add mark: " + unitToBeAttached.gameObject.name);
    }

    private void UpdateDamageReductionBonus()
    {
    }

    public void IncreaseDetonateCount()
    {
    }

    void PaladinMark.PaladinMarkListener.OnMarkEnabled()
    {
        Paladin paladin = this.GetCaster<Paladin>();
        paladin.SetEnableDamageReductionBonus(true);
    }

    void PaladinMark.PaladinMarkListener.OnMarkDestroyed()
    {
        Paladin paladin = this.GetCaster<Paladin>();
        paladin.SetEnableDamageReductionBonus(false);

        // A spent mark also heals a hero only when skill 3 is unlocked.
        if (paladin.IsSkillUnlocked(3))
        {
            Hero lowestHpTarget = FindLowetsHpTarget();
            if (lowestHpTarget != null)
            {
                Heal(lowestHpTarget);
            }
        }
    }

    private Hero FindLowetsHpTarget()
    {
        List<Hero> heroes = GameplayManager.Instance.heroes;
        // Sorts ascending by health ratio, then takes the first hero still alive. For example,
        // ratios 0.2 (dead), 0.5 and 0.9 pick the 0.5 hero.
        Hero target =
            heroes.OrderBy(hero => hero.currentStats.health.Ratio).First(hero => !hero.IsDead());
        return target;
    }
    private void Heal(Hero target)
    {
        float heal = this.GetCaster<Paladin>().GetMarkHealBonus();
        target.Heal(heal);
    }
}
