/*
 * Templar skill upgrade that shows the damage reduction bonus from Templar.GetDamageReductionBonus
 * before and after leveling, filled into the localizedBonusString template.
 */
using System;

public class TemplarThirdSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Templar.Value;
	}

	public override string GetSkillBeforeValue()
	{
		int currentSkillLevel = GetCurrentSkillLevel();
		
		Templar templar = GetHero() as Templar;
		// Relies on GetHero returning a Templar; any other hero makes templar null here.
		float damageReductionBonus = templar.GetDamageReductionBonus(currentSkillLevel);
		
		// NumberToString formats the float, and the result replaces each {DAMAGE_REDUCTION_BONUS}
		// token.
		return localizedBonusString.ToString().Replace("{DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(damageReductionBonus));
	}

	public override string GetSkillAfterValue()
	{
		// Same lookup as the before text, but at the next skill level.
		int nextSkillLevel = GetNextSkillLevel();

		Templar templar = GetHero() as Templar;
		float damageReductionBonus = templar.GetDamageReductionBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(damageReductionBonus));
	}
}
