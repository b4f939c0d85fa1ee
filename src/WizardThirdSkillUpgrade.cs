using System;

/// <summary>
/// Wizard third skill panel: max health bonus by skill level.
/// </summary>
public class WizardThirdSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		// Assumes GetHero returns a Wizard; otherwise heroData is null and this throws.
		float healthBonus = heroData.GetHealthBonus(currentSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}

	public override string GetSkillAfterValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		float healthBonus = heroData.GetHealthBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}
}
