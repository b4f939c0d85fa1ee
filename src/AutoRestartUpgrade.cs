/// <summary>
/// Upgrade entry for the AutoRestart party upgrade, whose description stacks a fixed title, the
/// level as current/max, and the permanent-upgrade text.
/// </summary>
public class AutoRestartUpgrade : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.AutoRestart.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"Forever Farming\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
