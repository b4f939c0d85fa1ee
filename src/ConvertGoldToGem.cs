/// <summary>
/// Upgrade entry for the ConvertGoldToGem party upgrade, whose description stacks its title, a
/// level line such as (LV.1/3), and the permanent-upgrade text.
/// </summary>
public class ConvertGoldToGem : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.ConvertGoldToGem.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"Gem Factory\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
