/// <summary>
/// Damage reduction mastery upgrade. It pairs its type key with the per-level bonus from
/// GameContants, shown as a rounded percent for the current level and the level after it.
/// </summary>
public class DamageReductionUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.DamageReduction.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetDamageReductionUpgradeValue(GetNextLevel());
		
		return string.Format("+ {0}% Damage Reduction", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetDamageReductionUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0}% Damage Reduction", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		// The level label reads like "(LV.2/5)".
		return string.Format("Increase Damage Reduction (LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
	}
}
