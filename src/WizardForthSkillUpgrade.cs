/*
 * Wizard skill upgrade whose texts show the per-charge min and max damage bonuses at the current
 * or next skill level. They also show the ignite chance bonus per charge, all inside the
 * localizedBonusString template.
 */
using System;

public class WizardForthSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = wizard.GetMinDamageBonusPerCharge(currentSkillLevel);
		float maxDamage = wizard.GetMaxDamageBonusPerCharge(currentSkillLevel);
		// GetIgniteChanceBonusPerCharge takes no level, so the before and after texts show the
		// same ignite value.
		int igniteChanceBonusPerCharge = wizard.GetIgniteChanceBonusPerCharge();
		
		// The int chance is written with ToString, while the damage floats use NumberToString.
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{IGNITE_CHANCE_BONUS_PER_CHARGE}", igniteChanceBonusPerCharge.ToString());
	}

	public override string GetSkillAfterValue()
	{
		Wizard wizard = GetHero() as Wizard;
		// The next level feeds only the two damage lookups.
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = wizard.GetMinDamageBonusPerCharge(nextSkillLevel);
		float maxDamage = wizard.GetMaxDamageBonusPerCharge(nextSkillLevel);
		int igniteChanceBonusPerCharge = wizard.GetIgniteChanceBonusPerCharge();
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{IGNITE_CHANCE_BONUS_PER_CHARGE}", igniteChanceBonusPerCharge.ToString());
	}
}
