/*
 * Thief skill upgrade whose before and after texts fill in four values at once: the double strike
 * min and max damage bonus, the heal bonus and the sinister slash chance bonus. Each value is read
 * from Thief at the current or next skill level.
 */
using System;

public class ThiefForthSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Thief thief = GetHero() as Thief;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = thief.GetMinDoubleStrikeDamageBonus(currentSkillLevel);
		float maxDamage = thief.GetMaxDoubleStrikeDamageBonus(currentSkillLevel);
		float healBonus = thief.GetHealBonus(currentSkillLevel);
		// The chance bonus is an int, so it is written with its own ToString instead of
		// NumberToString.
		int sinisterSlashChanceBonus = thief.GetSinisterSlashChanceBonus(currentSkillLevel);

		// Each Replace returns a new string. The tokens are distinct, so the order of the four
		// calls does not change the result.
		return localizedBonusString.ToString().Replace("{SINISTER+SLASH_CHANCE_BONUS}", sinisterSlashChanceBonus.ToString()).Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{HEAL_BONUS}", GameContants.NumberToString(healBonus));
	}

	public override string GetSkillAfterValue()
	{
		Thief thief = GetHero() as Thief;
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = thief.GetMinDoubleStrikeDamageBonus(nextSkillLevel);
		float maxDamage = thief.GetMaxDoubleStrikeDamageBonus(nextSkillLevel);
		// All four reads use the next level, so every value in the after text is one level up.
		float healBonus = thief.GetHealBonus(nextSkillLevel);
		int sinisterSlashChanceBonus = thief.GetSinisterSlashChanceBonus(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{SINISTER+SLASH_CHANCE_BONUS}", sinisterSlashChanceBonus.ToString()).Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{HEAL_BONUS}", GameContants.NumberToString(healBonus));
	}
}
