/*
 * Shows a spinning stun effect over a unit while it is stopped. The effect follows the unit each
 * frame and is destroyed on expiry, on death or on Reset.
 */
using UnityEngine;
using DG.Tweening;

public class Stunable : Stopable {
	public GameObject stunFXPrefab;

	private GameObject stunFX;
	
	public override void ActivateStop(int maxStopCount) {
        if (activate) {
            return;
        }

        base.ActivateStop (maxStopCount);

		// A destroyed effect compares equal to null in Unity, so a later stun creates a new one.
		if (stunFX == null) {
			stunFX = Instantiate (stunFXPrefab, target.transform.position, Quaternion.identity);
			// SetLoops(-1) spins the effect forever, until it is destroyed.
			stunFX.transform.DORotate (new Vector3 (0f, 0f, 360f), 0.8f, RotateMode.FastBeyond360).SetLoops (-1);
		}
	}

	public override void Tick() {
		base.Tick();

		if (turnCount > maxStopCount) {
			Destroy (stunFX);
		}
	}

	void Update() {
		if (!activate)
			return;
		
		if (target != null) {
			if (stunFX != null) {
				stunFX.transform.position = target.transform.position;
				// A death ends the effect here, but the unit's ability to act is left unchanged.
				if (target.IsDead ()) {
					Destroy (stunFX);
					activate = false;
				}
			}
		}
	}

    public override void Reset() {
        // Clearing the flag stops Update from moving the effect and lets a later ActivateStop
        // start again.
        activate = false;
        target.SetCanPerform(true);
        Destroy(stunFX);
    }
}
