/// <summary>
/// Critical damage mastery upgrade. Each text method takes the current or next level from the
/// UpgradeItem base and turns the GameContants bonus for that level into display text.
/// </summary>
public class CriticalDamageUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.CriticalDamage.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetCriticalDamageUpgradeValue(GetNextLevel());
		
		// Format "0" rounds to a whole number, so 12.4 shows as "+ 12% Crit. Damage".
		return string.Format("+ {0}% Crit. Damage", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetCriticalDamageUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0}% Crit. Damage", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		return string.Format("Increase Crit. Damage (LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
	}
}
