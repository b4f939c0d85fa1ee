using System;

/// <summary>
/// Wizard second skill panel: flat damage bonus range by skill level.
/// </summary>
public class WizardSecondSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = heroData.GetMinDamageBonus(currentSkillLevel);
		float maxDamage = heroData.GetMaxDamageBonus(currentSkillLevel);
		
		// Both tokens must be present in the template or one stays literal in the text.
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}

	public override string GetSkillAfterValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = heroData.GetMinDamageBonus(nextSkillLevel);
		float maxDamage = heroData.GetMaxDamageBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}
}
