/// <summary>
/// Upgrade entry for the ExpMultiplierBonus party upgrade. GetBeforeValue and GetAfterValue fill
/// {EXP_MULTIPLIER_BONUS} in the same localized template from the exp-multiplier table, read at the
/// current and the next level. The value is multiplied by 100 for display, so a table value of 0.5
/// shows as 50. The description gives the title and the current/max level.
/// </summary>
public class ExpMultiplierBonusUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.ExpMultiplierBonus.Value;
    }

    public override string GetAfterValue()
    {
        int incrementLevelTimes = (int)GetNextLevel();
        double ExpMultiplierBonus =
            GameContants.GetExpMultiplierBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{EXP_MULTIPLIER_BONUS}", ExpMultiplierBonus.ToString());
    }

    public override string GetBeforeValue()
    {
        int incrementLevelTimes = (int)GetCurrentLevel();
        double ExpMultiplierBonus =
            GameContants.GetExpMultiplierBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{EXP_MULTIPLIER_BONUS}", ExpMultiplierBonus.ToString());
    }

    public override string GetDescription()
    {
        return $"Exp Multiplier Bonus\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
