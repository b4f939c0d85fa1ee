/// <summary>
/// Evasion mastery upgrade. The before and after texts come from GameContants.GetEvasionUpgrade at
/// the current and next level.
/// </summary>
public class EvasionUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.Evasion.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetEvasionUpgrade(GetNextLevel());
		
		// The percent is rounded to an integer, so 7.6 is shown as "+ 8% Evasion".
		return string.Format("+ {0}% Evasion", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetEvasionUpgrade(GetCurrentLevel());
		
		return string.Format("+ {0}% Evasion", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		return string.Format("Increase Evasion (LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
	}
}
