/*
 * Wizard skill upgrade. Its before and after texts fill the min and max damage bonus from Wizard,
 * at the current and next skill level, into the localizedBonusString template.
 */
using System;

public class WizardSecondSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		// Min and max come from separate Wizard methods for the same level.
		float minDamage = wizard.GetMinDamageBonus(currentSkillLevel);
		float maxDamage = wizard.GetMaxDamageBonus(currentSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}

	public override string GetSkillAfterValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		// The same two lookups, one level up.
		float minDamage = wizard.GetMinDamageBonus(nextSkillLevel);
		float maxDamage = wizard.GetMaxDamageBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}
}
