/// <summary>
/// Upgrade entry for the Warp party upgrade, whose description shows its title, the current/max
/// level, and permanent-upgrade text.
/// </summary>
public class WarpUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.Warp.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"Warp\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
