using System;
using UnityEngine;

public class ExpMultiplierBonusUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.ExpMultiplierBonus.Value;
    }

    public override string GetAfterValue() {
        int nextLevel = (int) GetNextLevel();
        // The multiplier is shown as a percent, so 0.25 becomes 25 in the placeholder.
        double expMultipilerBonus = GameContants.GetExpMultiplierBonusValue(nextLevel) * 100;
        return localizedDescription.ToString().Replace("{EXP_MULTIPLIER_BONUS}", expMultipilerBonus.ToString());
    }

    /// <summary>
    /// This method reads the current level, while the after value reads the next level, so the
    /// panel compares two adjacent levels.
    /// </summary>
    public override string GetBeforeValue() {
        int curLevel = (int) GetCurrentLevel();
        double expMultipilerBonus = GameContants.GetExpMultiplierBonusValue(curLevel) * 100;
        return localizedDescription.ToString().Replace("{EXP_MULTIPLIER_BONUS}", expMultipilerBonus.ToString());
    }

    public override string GetDescription()
    {
        return string.Format("Exp Multiplier Bonus\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
