using UnityEngine;

public class OfflineGoldBonus : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.OfflineGoldBonus.Value;
    }

    public override string GetAfterValue() {
        // The rate is shown as returned, with no scaling to a percent, unlike the other bonuses.
        double generateRate = GameContants.GetOfflineGoldBonusValue((int)GetNextLevel());
        long maxGenerateGold = GameContants.GetGoldFactoryLimit((int) GetNextLevel());
        // Both placeholders are replaced in a chain, so the template may hold either one, both or
        // neither.
        return localizedDescription.ToString().Replace("{GOLD_GENERATE_RATE}", generateRate.ToString()).Replace("{MAX_GENERATE_GOLD}", maxGenerateGold.ToString());
    }

    public override string GetBeforeValue() {
        double generateRate = GameContants.GetOfflineGoldBonusValue((int)GetCurrentLevel());
        long maxGenerateGold = GameContants.GetGoldFactoryLimit((int) GetCurrentLevel());
        return localizedDescription.ToString().Replace("{GOLD_GENERATE_RATE}", generateRate.ToString()).Replace("{MAX_GENERATE_GOLD}", maxGenerateGold.ToString());
    }

    public override string GetDescription()
    {
        return string.Format("Gold Factory\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
