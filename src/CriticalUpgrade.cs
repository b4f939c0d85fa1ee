/// <summary>
/// Critical chance mastery upgrade. The before and after texts differ only in which level, current
/// or next, is passed to GameContants.GetCriticalUpgradeValue.
/// </summary>
public class CriticalUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.CriticalChance.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetCriticalUpgradeValue(GetNextLevel());
		
		return string.Format("+ {0}% Critical chance", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetCriticalUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0}% Critical chance", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		// Shows progress as the current level over the max level, e.g. "LV.3/10".
		return string.Format("Increase Critical Chance (LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
	}
}
