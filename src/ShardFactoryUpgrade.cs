/// <summary>
/// Upgrade entry for the ShardFactory party upgrade, whose description stacks its title, the
/// current/max level, and the permanent-upgrade text.
/// </summary>
public class ShardFactoryUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.ShardFactory.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"Shard Factory\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }
}
