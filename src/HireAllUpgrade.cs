/// <summary>
/// Upgrade entry for the HireAll party upgrade, whose description stacks a fixed title, the
/// current/max level, and the permanent-upgrade text.
/// </summary>
public class HireAllUpgrade : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.HireAll.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"Lazy Hand\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
