/*
 * Turns the unit to stone while it is stopped, by adding a 2DxFX stone effect to it. The effect is
 * removed when the stop runs out or on Reset.
 */
using UnityEngine;

public class Stonable : Stopable {

	private _2dxFX_StoneFX stoneFX;
	
	public override void Init(Unit target) {
		base.Init (target);
	}

	public override void ActivateStop(int maxStopCount) {
        if (activate) {
            return;
        }

        base.ActivateStop (maxStopCount);

        // The component is added to the target unit, not to this object.
        stoneFX = target.gameObject.AddComponent<_2dxFX_StoneFX>();
        stoneFX.IntoStone = 0.85f;
        stoneFX.Deep = 1f;
		stoneFX.ActiveChange = true;
	}

	public override void Tick() {
		base.Tick();

		// Uses the same expiry test as the base Tick, so the effect goes away on the tick that
		// lets the unit act again.
		if (turnCount > maxStopCount) {
			stoneFX.ActiveChange = false;
			Destroy (stoneFX);
		}
	}

    public override void Reset() {
        activate = false;
        target.SetCanPerform(true);
        if (stoneFX != null) {
            stoneFX.ActiveChange = false;
            Destroy(stoneFX);
        }
    }
}
