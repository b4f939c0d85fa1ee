/*
 * Thief skill upgrade that shows the evasion bonus from Thief.GetEvasionBonus at the current and
 * next skill level inside the localizedBonusString template.
 */
using System;

public class ThiefSecondSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Thief thief = GetHero() as Thief;

		int currentSkillLevel = GetCurrentSkillLevel();
		// Assumes GetHero returns a Thief; otherwise thief is null and this throws.
		float evasionBonus = thief.GetEvasionBonus(currentSkillLevel);

		// NumberToString formats the float before it replaces {EVASION_BONUS}.
		return localizedBonusString.ToString().Replace("{EVASION_BONUS}", GameContants.NumberToString(evasionBonus));
	}

	public override string GetSkillAfterValue()
	{
		Thief thief = GetHero() as Thief;

		// Only the level differs from the before text.
		int nextSkillLevel = GetNextSkillLevel();
		float evasionBonus = thief.GetEvasionBonus(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{EVASION_BONUS}", GameContants.NumberToString(evasionBonus));
	}
}
