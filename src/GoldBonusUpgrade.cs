/// <summary>
/// Upgrade entry for the GoldBonus party upgrade. GetBeforeValue and GetAfterValue read the
/// gold-bonus table at the current and the next level, multiply it by 100, and write it into
/// {BONUS_GOLD_DROP}, so 0.25 becomes 25. Only that placeholder is replaced, and any other
/// placeholder in the template stays as written. The description shows the title and the
/// current/max level.
/// </summary>
public class GoldBonusUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.GoldBonus.Value;
    }

    public override string GetAfterValue()
    {
        int incrementLevelTimes = (int)GetNextLevel();
        double goldBonus = GameContants.GetGoldBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{BONUS_GOLD_DROP}", goldBonus.ToString());
    }

    public override string GetBeforeValue()
    {
        int incrementLevelTimes = (int)GetCurrentLevel();
        double goldBonus = GameContants.GetGoldBonusValue(incrementLevelTimes) * 100;

        return localizedDescription.ToString()
            .Replace("{BONUS_GOLD_DROP}", goldBonus.ToString());
    }

    public override string GetDescription()
    {
        return $"Gold Bonus\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
