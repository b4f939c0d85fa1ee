/*
 * Wizard skill upgrade. The description fills the base ignite chance into a fixed localization
 * term. The before and after texts show min and max burn damage at the current and next skill
 * level.
 */
using System;

public class WizardFirstSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillDescription()
	{
		Wizard wizard = GetHero() as Wizard;
		// The string key is converted implicitly to a LocalizedString; ToString then gives the
		// text with the {IGNITE_CHANCE} token.
		I2.Loc.LocalizedString skillDescriptionString = "skill_info_wizard_0_description";

		// The base ignite chance takes no level, so the description does not change on level up.
		return skillDescriptionString.ToString().Replace("{IGNITE_CHANCE}", wizard.GetBaseIgniteChance().ToString());
	}

	public override string GetSkillBeforeValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minBurnDamage = wizard.GetMinBurnDamage(currentSkillLevel);
		float maxBurnDamage = wizard.GetMaxBurnDamage(currentSkillLevel);

		return localizedBonusString.ToString().Replace("{MIN_BURN_DAMAGE}", GameContants.NumberToString(minBurnDamage)).Replace("{MAX_BURN_DAMAGE}", GameContants.NumberToString(maxBurnDamage));
	}

	public override string GetSkillAfterValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		float minBurnDamage = wizard.GetMinBurnDamage(nextSkillLevel);
		float maxBurnDamage = wizard.GetMaxBurnDamage(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{MIN_BURN_DAMAGE}", GameContants.NumberToString(minBurnDamage)).Replace("{MAX_BURN_DAMAGE}", GameContants.NumberToString(maxBurnDamage));
	}
}
