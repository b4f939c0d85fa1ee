/// <summary>
/// Magical damage mastery upgrade. Its texts show the flat bonus from GameContants at the current
/// and next level, written as a damage range.
/// </summary>
public class MagicalDamageUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.MasteryUpgrade.MagicalDamage.Value;
    }

    public override string GetAfterValue()
    {
		double bonusValue = GameContants.GetMagicalDamageUpgradeValue(GetNextLevel());
		
		// The same rounded bonus fills both ends of the range, so 4.3 yields "+ 4 ~ 4 Magical
		// Damage".
		return string.Format("+ {0} ~ {1} Magical Damage", bonusValue.ToString("0"), bonusValue.ToString("0"));
	}

	public override string GetBeforeValue()
	{
		double bonusValue = GameContants.GetMagicalDamageUpgradeValue(GetCurrentLevel());
		
		return string.Format("+ {0} ~ {1} Magical Damage", bonusValue.ToString("0"), bonusValue.ToString("0"));
	}

    public override string GetDescription()
    {
        // Shows the current level only, with no max.
        return string.Format("Increase Magical Damage (LV.{0})", GetCurrentLevel());
    }
}
