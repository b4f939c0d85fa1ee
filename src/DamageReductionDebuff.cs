/*
 * Lowers a unit's minimum and maximum attack by a percentage for a fixed number of turns and shows
 * an icon beside it. Activate applies the cut and starts the count. UpdateNextTurn counts turns
 * and applies the opposite percentage when the count reaches its limit. Update keeps the icon
 * beside the unit and hides it once the unit dies.
 */
using Gamelogic.Grids;
using UnityEngine;

public class DamageReductionDebuff : OvertimeDebuff {
	public GameObject debuffIcon;

	private float debuffPercent;

	// Use this for initialization
	void Start () {
		debuffIcon.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (caster == null || !activate)
			return;

		if (!caster.IsDead ()) {
			// Keeps the icon at a fixed offset from the unit every frame.
			debuffIcon.transform.position = new Vector3 (caster.transform.position.x + 0.2f, caster.transform.position.y - 0.15f, 0f);
		} else {
			debuffIcon.SetActive (false);
		}
	}

	public void Activate(float percent, int maxDecayCount) {
        // A second activation while active is ignored, so the percentage cannot stack and the turn
        // count is not restarted.
        if (activate) {
            return;
        }
        
		this.maxDecayCount = maxDecayCount;
		this.decayCount = 0;
		this.activate = true;
		this.debuffIcon.SetActive (true);
		this.debuffPercent = percent;

        Debug.Log("Activate DamageReductionDebuff");
        Debug.Log(string.Format("before debuff: {0}~{1}", caster.currentStats.minAttack.Max, caster.currentStats.maxAttack.Max));
        caster.currentStats.minAttack.ModifyPercentage(-this.debuffPercent);
		caster.currentStats.maxAttack.ModifyPercentage(-this.debuffPercent);
        Debug.Log(string.Format("after debuff: {0}~{1}", caster.currentStats.minAttack.Max, caster.currentStats.maxAttack.Max));
    }

	public override void UpdateNextTurn() {
		if (!activate)
			return;
		
		this.decayCount += 1;
		// For example, with maxDecayCount 2, the first turn leaves decayCount at 1 and the second
		// turn ends the debuff.
		if (this.decayCount >= this.maxDecayCount) {
			this.activate = false;
			this.debuffIcon.SetActive (false);
			caster.currentStats.minAttack.ModifyPercentage (this.debuffPercent);
			caster.currentStats.maxAttack.ModifyPercentage (this.debuffPercent);
		}
	}



}
