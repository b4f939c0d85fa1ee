using UnityEngine;

public class SaveEquipmentUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.SaveEquipment.Value;
    }

    /// <summary>
    /// The permanent-upgrade key is set on each call and becomes the title's third line.
    /// </summary>
    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";
        return string.Format("This is my best build\n(LV.{0}/{1})\n{2}", GetCurrentLevel(), GetMaxLevel(), localizedPermanentUpgradeString.ToString());
    }
}
