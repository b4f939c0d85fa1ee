/*
 * Thief skill upgrade. The description fills the sinister slash chance into a fixed localization
 * term. The before and after texts fill in the double strike min and max damage at the current and
 * next skill level.
 */
using System;

public class ThiefFirstSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillDescription()
	{
		Thief thief = GetHero() as Thief;
		// The literal key converts implicitly to an I2 LocalizedString; its ToString gives the
		// text holding the {SINISTER_SLASH_CHANCE} token.
		I2.Loc.LocalizedString skillDescriptionString = "skill_info_thief_0_description";
		// The chance is written with plain ToString, not GameContants.NumberToString, and takes no
		// skill level.
		return skillDescriptionString.ToString().Replace("{SINISTER_SLASH_CHANCE}", thief.GetFinalSinisterSlashChanceBonus().ToString());
	}

	public override string GetSkillBeforeValue()
	{
		Thief thief = GetHero() as Thief;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = thief.GetMinDoubleStrikeDamage(currentSkillLevel);
		float maxDamage = thief.GetMaxDoubleStrikeDamage(currentSkillLevel);	
		
		// Two chained Replace calls fill {MIN_DAMAGE} and then {MAX_DAMAGE}, both for the same
		// level.
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}

	public override string GetSkillAfterValue()
	{
		Thief thief =GetHero() as Thief;
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = thief.GetMinDoubleStrikeDamage(nextSkillLevel);
		float maxDamage = thief.GetMaxDoubleStrikeDamage(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
	}
}
