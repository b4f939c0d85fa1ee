/*
 * Stops a unit from acting for a number of turns. ActivateStop blocks the unit and starts the
 * count, and each Tick counts one turn. The unit is freed once the count passes the limit.
 */
using Gamelogic.Grids;
using UnityEngine;

public class Stopable : MonoBehaviour {
	protected Unit target;
	protected int maxStopCount;
	protected int turnCount;
	protected bool activate;

	public virtual void Init(Unit target) {
		this.target = target;
	}

	public virtual void ActivateStop(int maxStopCount) {
        // Ignored while already active, so a new stop neither extends nor restarts the current
        // one.
        if (activate) {
            return;
        }

        target.SetCanPerform(false);
        this.turnCount = 0;
        this.maxStopCount = maxStopCount;
        this.activate = true;
    }

    public virtual void Tick() {
		if (!activate)
			return;

		this.turnCount++;
		// The test uses "greater than", so with a limit of 2 the unit stays stopped through ticks
		// 1 and 2 and is freed on tick 3.
		if (this.turnCount > this.maxStopCount) {
			this.activate = false;
			target.SetCanPerform (true);
		}
	}

    public virtual void Reset() {
    }
}
