/*
 * Wizard skill upgrade that shows the max health bonus from Wizard.GetHealthBonus at the current
 * and next skill level in the localizedBonusString template.
 */
using System;

public class WizardThirdSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard wizard = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		// Assumes GetHero returns a Wizard; otherwise wizard is null and this throws.
		float healthBonus = wizard.GetHealthBonus(currentSkillLevel);
		
		// Every {MAX_HEALTH_BONUS} token is replaced by the NumberToString form of the bonus.
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}

	public override string GetSkillAfterValue()
	{
		Wizard wizard = GetHero() as Wizard;
		// Only the level changes from the before text.
		int nextSkillLevel = GetNextSkillLevel();
		float healthBonus = wizard.GetHealthBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}
}
