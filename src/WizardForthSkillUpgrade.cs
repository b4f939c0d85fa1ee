using System;

/// <summary>
/// Wizard fourth skill panel: per-charge damage range plus ignite chance per charge.
/// </summary>
public class WizardForthSkillUpgrade : HeroSkillUpgrade
{
	public override string GetHeroClass()
	{
		return GameContants.HeroClass.Wizard.Value;
	}

	public override string GetSkillBeforeValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int currentSkillLevel = GetCurrentSkillLevel();
		float minDamage = heroData.GetMinDamageBonusPerCharge(currentSkillLevel);
		float maxDamage = heroData.GetMaxDamageBonusPerCharge(currentSkillLevel);
		// Takes no level, so this number is the same in the before and after texts; only the
		// damage range changes.
		int igniteChanceBonusPerCharge = heroData.GetIgniteChanceBonusPerCharge();
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{IGNITE_CHANCE_BONUS_PER_CHARGE}", igniteChanceBonusPerCharge.ToString());
	}

	public override string GetSkillAfterValue()
	{
		Wizard heroData = GetHero() as Wizard;
		int nextSkillLevel = GetNextSkillLevel();
		float minDamage = heroData.GetMinDamageBonusPerCharge(nextSkillLevel);
		float maxDamage = heroData.GetMaxDamageBonusPerCharge(nextSkillLevel);
		int igniteChanceBonusPerCharge = heroData.GetIgniteChanceBonusPerCharge();
		
		return localizedBonusString.ToString().Replace("{MIN_DAMAGE}", GameContants.NumberToString(minDamage)).Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage)).Replace("{IGNITE_CHANCE_BONUS_PER_CHARGE}", igniteChanceBonusPerCharge.ToString());
	}
}
