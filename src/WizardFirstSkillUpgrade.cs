using System;

/// <summary>
/// Wizard first skill panel; the description carries the base ignite chance, which does not depend
/// on skill level.
/// </summary>
public class WizardFirstSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillDescription()
	{
		Wizard heroData = GetHero() as Wizard;
		I2.Loc.LocalizedString skillDescriptionString = "skill_info_wizard_0_description";

		// Plain ToString here, unlike the NumberToString used for burn damage below.
		return skillDescriptionString.ToString().Replace("{IGNITE_CHANCE}", heroData.GetBaseIgniteChance().ToString());
	}

	public override string GetSkillBeforeValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		// Burn damage range at the current level; the after value uses the next level with the
		// same calls.
		float minBurnDamage = heroData.GetMinBurnDamage(currentSkillLevel);
		float maxBurnDamage = heroData.GetMaxBurnDamage(currentSkillLevel);

		return localizedBonusString.ToString().Replace("{MIN_BURN_DAMAGE}", GameContants.NumberToString(minBurnDamage)).Replace("{MAX_BURN_DAMAGE}", GameContants.NumberToString(maxBurnDamage));
	}

	public override string GetSkillAfterValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		float minBurnDamage = heroData.GetMinBurnDamage(nextSkillLevel);
		float maxBurnDamage = heroData.GetMaxBurnDamage(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{MIN_BURN_DAMAGE}", GameContants.NumberToString(minBurnDamage)).Replace("{MAX_BURN_DAMAGE}", GameContants.NumberToString(maxBurnDamage));
	}
}
