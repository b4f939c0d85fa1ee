/// <summary>
/// HP regeneration mastery upgrade. Its texts show the per-turn regen from GameContants at the
/// current and next level.
/// </summary>
public class HpRegenUpgrade : UpgradeItem
{
	public override string GetUpgradeType()
	{
		return GameContants.MasteryUpgrade.HpRegen.Value;
	}

	public override string GetAfterValue()
	{
		double bonusValue = GameContants.GetHpRegenUpgradeValue(GetNextLevel());
		
		// This is a flat amount, not a percent: 3.2 shows as "+ 3 HP Regen/turn".
		return string.Format("+ {0} HP Regen/turn", bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetHpRegenUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0} HP Regen/turn", bonusValue.ToString("0"));
	}

	public override string GetDescription()
	{
		return string.Format("Increase HP Regen/turn (Lv.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
	}
}
