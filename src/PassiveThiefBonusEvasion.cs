/*
 * Raises the thief's evasion chance by a fixed amount for good, plus a further amount for each
 * target standing next to it. Init applies the permanent bonus once. Each Cast first removes the
 * neighbour bonus added last time and then counts the current neighbours. It then applies the new
 * bonus, so only one neighbour bonus is ever in the stat. previousBonusCount carries the count
 * from one cast to the next.
 */
using Gamelogic.Grids;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PassiveThiefBonusEvasion : Passive {
    [HideInInspector]
    private float permanentEvasionBonus;

    [HideInInspector]
    private float bonusPerSurroundedMonster;

    private int previousBonusCount;
    private Thief thief;

    public override void Init(Unit caster, bool setUnitAsParent) {
        base.Init(caster, setUnitAsParent);
        this.thief = (Thief)caster;
        
        // These amounts are set in code here, so any inspector values for them have no effect.
        permanentEvasionBonus = 100f;
        bonusPerSurroundedMonster = 100f;
        previousBonusCount = 0;

        Debug.Log(string.Format("permanentEvasionBonus: {0}, before: {1}", this.permanentEvasionBonus, thief.currentStats.evasionChance.Max));
        thief.currentStats.evasionChance.Modify(this.permanentEvasionBonus, this.permanentEvasionBonus);
        Debug.Log(string.Format("permanentEvasionBonus: {0}, after: {1}", this.permanentEvasionBonus, thief.currentStats.evasionChance.Max));
    }

    public override void Cast(List<Unit> additionTargets) {
        base.Cast(additionTargets);

        // Undoing the last bonus before counting again is what keeps the bonus from piling up. For
        // example, two neighbours last cast means 200 is taken off first.
        if (this.previousBonusCount > 0) {
            float originalBonus = this.previousBonusCount * this.bonusPerSurroundedMonster;
            this.thief.currentStats.evasionChance.Modify(-originalBonus, -originalBonus);

            Debug.Log(string.Format("previousBonusCount: {0}, previousBonus: {1}, current evasion: {2}", previousBonusCount, originalBonus, thief.currentStats.evasionChance.Max));
            this.previousBonusCount = 0;
        }

        RectPoint thiefPoint = thief.cellPosition;
        // Only the four orthogonal neighbours count; diagonal cells give no bonus.
        var pointsAround = new List<RectPoint>() { new RectPoint(thiefPoint.X, thiefPoint.Y + 1), new RectPoint(thiefPoint.X + 1, thiefPoint.Y), new RectPoint(thiefPoint.X, thiefPoint.Y - 1), new RectPoint(thiefPoint.X - 1, thiefPoint.Y) };
        foreach (Unit unit in additionTargets) {
            RectPoint point = unit.cellPosition;

            foreach (RectPoint p in pointsAround) {
                if (point.Equals(p)) {
                    this.previousBonusCount++;
                    // The break means each target is counted at most once, even though it can
                    // match only one cell.
                    break;
                }
            }
        }

        // For example, three adjacent targets give 3 × 100 = 300 added evasion until the next
        // Cast.
        float newBonus = this.previousBonusCount * this.bonusPerSurroundedMonster;
        thief.currentStats.evasionChance.Modify(newBonus, newBonus);

        if (this.previousBonusCount != 0) {
            Debug.Log(string.Format("previousBonusCount: {0}, newBonus: {1}, current evasion: {2}", previousBonusCount, newBonus, thief.currentStats.evasionChance.Max));
        }
    }

    public override void RestoreStats() {
        base.RestoreStats();
        // A stat restore drops both bonuses, so the permanent one and the last neighbour bonus go
        // back on.
        float bonus = this.permanentEvasionBonus + this.previousBonusCount * this.bonusPerSurroundedMonster;
        thief.currentStats.evasionChance.Modify(bonus, bonus);
    }
}
