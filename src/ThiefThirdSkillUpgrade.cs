/*
 * Thief skill upgrade whose texts show critical chance and critical damage bonuses from Thief.
 * Each bonus is computed for the current or next skill level and substituted into the
 * localizedBonusString template.
 */
using System;

public class ThiefThirdSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Thief thief = GetHero() as Thief;
		int currentSkillLevel = GetCurrentSkillLevel();

		// Both bonuses are read for the same level, so the pair in one text belongs together.
		float criticalChanceBonus = thief.GetCriticalBonus(currentSkillLevel);
		float criticalDamageBonus = thief.GetCriticalDamageBonus(currentSkillLevel);

		// Chained Replace calls fill {CRITICAL_CHANCE_BONUS} and then {CRITICAL_DAMAGE_BONUS}.
		return localizedBonusString.ToString().Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalChanceBonus)).Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
	}

	public override string GetSkillAfterValue()
	{
		Thief thief = GetHero() as Thief;
		int nextSkillLevel = GetNextSkillLevel();

		float criticalChanceBonus = thief.GetCriticalBonus(nextSkillLevel);
		float criticalDamageBonus = thief.GetCriticalDamageBonus(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalChanceBonus)).Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
	}
}
