/// <summary>
/// Max HP mastery upgrade. It shows the flat HP bonus from GameContants, rounded to whole points,
/// for the current and next level.
/// </summary>
public class HpUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.MaxHp.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetHpUpgradeValue(GetNextLevel());
		
		return string.Format("+ {0} HP", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetHpUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0} HP", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		// Unlike the percent upgrades, this label shows only the current level, with no maximum.
		return string.Format("Increase max HP (Lv.{0})", GetCurrentLevel());
	}
}
