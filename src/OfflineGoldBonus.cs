/// <summary>
/// Upgrade entry for the OfflineGoldBonus party upgrade. Before and after texts fill two
/// placeholders at the current and the next level. {GOLD_GENERATE_RATE} gets the offline-gold rate
/// exactly as the table returns it, with no scaling. {MAX_GENERATE_GOLD} gets the gold-factory
/// limit. The description shows the title and the current/max level.
/// </summary>
public class OfflineGoldBonus : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.OfflineGoldBonus.Value;
    }

    public override string GetAfterValue()
    {
        double goldGenerateRate = GameContants.GetOfflineGoldBonusValue((int)GetNextLevel());
        long maxGenerateGold = GameContants.GetGoldFactoryLimit((int)GetNextLevel());

        return localizedDescription.ToString()
            .Replace("{GOLD_GENERATE_RATE}", goldGenerateRate.ToString())
            .Replace("{MAX_GENERATE_GOLD}", maxGenerateGold.ToString());
    }

    public override string GetBeforeValue()
    {
        double goldGenerateRate = GameContants.GetOfflineGoldBonusValue((int)GetCurrentLevel());
        long maxGenerateGold = GameContants.GetGoldFactoryLimit((int)GetCurrentLevel());

        return localizedDescription.ToString()
            .Replace("{GOLD_GENERATE_RATE}", goldGenerateRate.ToString())
            .Replace("{MAX_GENERATE_GOLD}", maxGenerateGold.ToString());
    }

    public override string GetDescription()
    {
        return $"Gold Factory\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
