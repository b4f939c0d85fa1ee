using System;

/// <summary>
/// Thief fourth skill panel: four bonuses at one level fill one template.
/// </summary>
public class ThiefForthSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Thief.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Thief heroData = GetHero() as Thief;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = heroData.GetMinDoubleStrikeDamageBonus(currentSkillLevel);
		float maxDamage = heroData.GetMaxDoubleStrikeDamageBonus(currentSkillLevel);
		float healBonus = heroData.GetHealBonus(currentSkillLevel);
		// An int, so it is written with ToString while the float bonuses go through
		// NumberToString.
		int sinisterSlashChanceBonus = heroData.GetSinisterSlashChanceBonus(currentSkillLevel);

		// The token spelling with a plus sign must match the localized template character for
		// character, or the chance stays unreplaced.
		return localizedBonusString.ToString().Replace("{SINISTER+SLASH_CHANCE_BONUS}", sinisterSlashChanceBonus.ToString()).Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{HEAL_BONUS}", GameContants.NumberToString(healBonus));
	}

	public override string GetSkillAfterValue()
	{
		Thief heroData = GetHero() as Thief;
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = heroData.GetMinDoubleStrikeDamageBonus(nextSkillLevel);
		float maxDamage = heroData.GetMaxDoubleStrikeDamageBonus(nextSkillLevel);
		float healBonus = heroData.GetHealBonus(nextSkillLevel);
		int sinisterSlashChanceBonus = heroData.GetSinisterSlashChanceBonus(nextSkillLevel);

		return localizedBonusString.ToString().Replace("{SINISTER+SLASH_CHANCE_BONUS}", sinisterSlashChanceBonus.ToString()).Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{HEAL_BONUS}", GameContants.NumberToString(healBonus));
	}
}
