using System;

/// <summary>
/// Thief third skill panel: critical chance and critical damage bonuses shown together.
/// </summary>
public class ThiefThirdSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Thief heroData = GetHero() as Thief;
		int currentSkillLevel = GetCurrentSkillLevel();

		float criticalChanceBonus = heroData.GetCriticalBonus(currentSkillLevel);
		float criticalDamageBonus = heroData.GetCriticalDamageBonus(currentSkillLevel);

		// Both tokens are replaced on the same template, so the before and after texts share their
		// layout.
		return localizedBonusString.ToString().Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalChanceBonus)).Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
	}

	public override string GetSkillAfterValue()
	{
		Thief heroData = GetHero() as Thief;
		int nextSkillLevel = GetNextSkillLevel();

		float criticalChanceBonus = heroData.GetCriticalBonus(nextSkillLevel);
		float criticalDamageBonus = heroData.GetCriticalDamageBonus(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalChanceBonus)).Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
	}
}
