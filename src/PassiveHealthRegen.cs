/*
 * Health regeneration every unit carries: at the start of each round GameplayManager casts it,
 * and the caster heals its Stats.GetTotalHealthRegen (a share of max health) while alive and hurt.
 */
using System.Collections.Generic;

public class PassiveHealthRegen : Passive
{
	public override void Init(Unit caster, bool setUnitAsParent)
	{
		base.Init(caster, setUnitAsParent);
		castTime = GameContants.Values.HP_REGEN_DELAY;
	}

	public override bool CanCast()
	{
		return caster != null && !caster.IsDead() && caster.currentStats.GetMissingHealth() > 0
			&& caster.currentStats.GetTotalHealthRegen() > 0;
	}

	public override void Cast(List<Unit> additionTargets)
	{
		float regen = System.Math.Min(caster.currentStats.GetTotalHealthRegen(), caster.currentStats.GetMissingHealth());
		caster.Heal(regen);
	}
}
