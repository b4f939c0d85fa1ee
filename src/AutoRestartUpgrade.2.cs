using UnityEngine;

public class AutoRestartUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.AutoRestart.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";
        // The permanent-upgrade key is assigned on every call, then written as the third line
        // under the level counter.
        return string.Format("Forever Farming\n(LV.{0}/{1})\n{2}", GetCurrentLevel(), GetMaxLevel(), localizedPermanentUpgradeString.ToString());
    }
}
