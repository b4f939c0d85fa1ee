/*
 * Gives the thief a stacking attack bonus: each Cast adds to both minimum and maximum attack, up
 * to a cap of stacks. Reset removes the whole stacked amount and clears the count. RestoreStats
 * adds the stacked amount back after the base restore, so the bonus survives a stat restore.
 * currentBonusCount is the one record of how much has been added.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassiveThiefAvoid : Passive {
    [HideInInspector]
    public Thief thief;

    private int maxCountBonus;
    private int currentBonusCount;
    
    private Stats bonusStats;
    private Stats currentBonusStats;
    private float bonusMinAttackPerPassive;
    private float bonusMaxAttackPerPassive;

    public override void Init(Unit caster, bool setUnitAsParent) {
        base.Init(caster, setUnitAsParent);

        thief = (Thief)caster;
        maxCountBonus = 5;
        currentBonusCount = 0;
        bonusMinAttackPerPassive = 3;
        bonusMaxAttackPerPassive = 3;
    }

    public override void Cast(List<Unit> additionTargets) {
        base.Cast(additionTargets);

        // Caps the bonus at five stacks, so at most 5 × 3 = 15 is added to each attack value;
        // casts past the cap change nothing.
        if (currentBonusCount < maxCountBonus) {
            currentBonusCount++;
            thief.currentStats.minAttack.Modify(bonusMinAttackPerPassive, bonusMinAttackPerPassive);
            thief.currentStats.maxAttack.Modify(bonusMaxAttackPerPassive, bonusMinAttackPerPassive);
        }
    }

    public override void Reset() {
        if (currentBonusCount == 0) {
            return;
        }

        // The amount to remove comes from the stack count, not from a stored total. For example,
        // three stacks remove 9.
        var minAttack = bonusMinAttackPerPassive * currentBonusCount;
        var maxAttack = bonusMaxAttackPerPassive * currentBonusCount;

        thief.currentStats.minAttack.Modify(-minAttack, -minAttack);
        thief.currentStats.maxAttack.Modify(-maxAttack, -minAttack);

        currentBonusCount = 0;
    }

    public override void RestoreStats() {
        base.RestoreStats();

        if (currentBonusCount == 0) {
            return;
        }

        // Leaves currentBonusCount unchanged, so a later Reset still removes the same amount.
        var minAttack = bonusMinAttackPerPassive * currentBonusCount;
        var maxAttack = bonusMaxAttackPerPassive * currentBonusCount;

        thief.currentStats.minAttack.Modify(minAttack, minAttack);
        thief.currentStats.maxAttack.Modify(maxAttack, maxAttack);
    }
}
