/// <summary>
/// Physical damage mastery upgrade. The before and after texts feed the current or next level into
/// GameContants.GetPhysicalDamageUpgradeValue.
/// </summary>
public class PhysicalDamageUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.MasteryUpgrade.PhysicalDamage.Value;
    }

    public override string GetAfterValue()
    {
		double bonusValue = GameContants.GetPhysicalDamageUpgradeValue(GetNextLevel());
		
		// One value is formatted twice into the min ~ max slots, e.g. 9.7 gives "+ 10 ~ 10
		// Physical Damage".
		return string.Format("+ {0} ~ {1} Physical Damage", bonusValue.ToString("0"), bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetPhysicalDamageUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0} ~ {1} Physical Damage", bonusValue.ToString("0"), bonusValue.ToString("0"));
	}

    public override string GetDescription()
    {
        // This label has no max level.
        return string.Format("Increase Physical Damage (LV.{0})", GetCurrentLevel());
    }
}
