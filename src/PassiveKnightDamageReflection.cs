/*
 * The Knight's first skill: when hit, it may strike the attacker back. The chance is the Knight's
 * final reflect chance, and the damage its reflect damage (skill 0) plus the bonus (skill 3);
 * nothing happens while skill 0 is locked.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassiveKnightDamageReflection : PassiveAfterGotAttacked
{
	public override bool CanCast()
	{
		Knight knight = caster as Knight;
		if (knight == null || knight.IsDead() || !knight.IsSkillUnlocked(0))
		{
			return false;
		}
		return Random.Range(1, 101) <= knight.GetFinalReflectChance();
	}

	public override void Cast(List<Unit> additionTargets)
	{
		Knight knight = (Knight)caster;
		foreach (Unit attacker in additionTargets)
		{
			if (attacker == null || attacker.IsDead())
			{
				continue;
			}
			float damage = knight.GetReflectDamage() + knight.GetReflectDamageBonus();
			int reflected = attacker.ApplyDamage(damage);
			GameplayManager.CreateNumber(attacker, reflected, false, new Color(255, 0, 0));
		}
	}
}
