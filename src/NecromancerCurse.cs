/*
 * Passive triggered after its unit is attacked. When the first additional target is exactly a
 * Necromancer, it lowers the caster's maximum damage reduction by reducedDamageValue. This can
 * happen at most maxReducedTime times between Init calls, so a value of 0.1 with a limit of 3
 * removes at most 0.3.
 */
using UnityEngine;
using System.Collections.Generic;

public class NecromancerCurse : PassiveAfterGotAttacked {

    private float reducedDamageValue;
    private int maxReducedTime;
    private int reducedTimeCount;

    public override void Init(Unit caster, bool setUnitAsParent) {
        reducedTimeCount = 0;
        base.Init(caster, setUnitAsParent);
    }

    public void SetMaxReducedTime(int maxReducedTime) {
        this.maxReducedTime = maxReducedTime;
    }

    public void SetReducedDamage(float reducedDamage) {
        this.reducedDamageValue = reducedDamage;
    }

    public override bool CanCast() {
        return true;
    }

    public override void Cast(List<Unit> additionTargets) {
        base.Cast(additionTargets);

        // Assumes additionTargets holds at least one entry.
        Unit target = additionTargets[0];
        if (target == null || target.IsDead()) {
            return;
        }
        // This compares the exact runtime type, so subclasses of Necromancer do not trigger the
        // reduction.
        if (!target.GetType().Equals(typeof(Necromancer))) {
            return;
        }

        ReduceDamageResistance();
    }

    private void ReduceDamageResistance() {
        // Once the count reaches maxReducedTime, further triggers do nothing until Init resets it.
        if (reducedTimeCount < maxReducedTime) {
            reducedTimeCount++;

            caster.currentStats.damageReduction.ModifyMax(-reducedDamageValue);
            Debug.Log("damage reduction: " + caster.currentStats.damageReduction.Max);
        }
    }
}
