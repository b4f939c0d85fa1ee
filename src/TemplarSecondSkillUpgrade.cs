/*
 * Templar skill upgrade. Its before and after texts put the max health bonus from
 * Templar.GetHealthBonus, at the current or next skill level, into the inherited
 * localizedBonusString template.
 */
using System;

public class TemplarSecondSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Templar.Value;
	}

	public override string GetSkillBeforeValue()
	{
		int currentSkillLevel = GetCurrentSkillLevel();
		
		Templar templar = GetHero() as Templar;
		float healthBonus = templar.GetHealthBonus(currentSkillLevel);
		
		// Replace swaps every {MAX_HEALTH_BONUS} token; a template without the token comes back
		// unchanged.
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}

	public override string GetSkillAfterValue()
	{
		int nextSkillLevel = GetNextSkillLevel();

		Templar templar = GetHero() as Templar;
		float healthBonus = templar.GetHealthBonus(nextSkillLevel);
		
		return localizedBonusString.ToString().Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(healthBonus));
	}
}
