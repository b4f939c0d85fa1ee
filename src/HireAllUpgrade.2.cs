using System;
using UnityEngine;

public class HireAllUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.HireAll.Value;
    }

    public override string GetDescription()
    {
        localizedPermanentUpgradeString = "party_upgrade_permanent_upgrade";
        return string.Format("Lazy Hand\n(LV.{0}/{1})\n{2}", GetCurrentLevel(), GetMaxLevel(), localizedPermanentUpgradeString.ToString());
    }
}
