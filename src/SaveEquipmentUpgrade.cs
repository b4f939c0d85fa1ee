/// <summary>
/// Upgrade entry for the SaveEquipment party upgrade, whose description stacks a fixed title, the
/// current/max level, and the permanent-upgrade text.
/// </summary>
public class SaveEquipmentUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.SaveEquipment.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";

        return $"This is my best build\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})\n{localizedPermanentUpgradeString.ToString()}";
    }

}
