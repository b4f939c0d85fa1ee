/*
 * Holds the shared turn counter and active flag for turn-limited debuffs.
 */
using Gamelogic.Grids;
using UnityEngine;

public class OvertimeDebuff : Passive {
	protected int maxDecayCount;
	protected int decayCount;
	protected bool activate;
}
