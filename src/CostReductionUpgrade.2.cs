using System;
using UnityEngine;

public class CostReductionUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.CostReductionBonus.Value;
    }

    public override string GetAfterValue() {
        // The fraction is multiplied by 100 for display as a percent, so 0.05 shows as 5.
        double reductionValue = GameContants.GetCostRecudtionValue((int)GetNextLevel()) * 100;
        // The flat value is computed here but never placed into the returned text.
        int flatValue = GameContants.GetFlatCostRecudtionValue((int)GetNextLevel());
        return localizedDescription.ToString().Replace("{COST_REDUCTION}", reductionValue.ToString());
    }

    public override string GetBeforeValue() {
        double reductionValue = GameContants.GetCostRecudtionValue((int)GetCurrentLevel()) * 100;
        int flatValue = GameContants.GetFlatCostRecudtionValue((int)GetCurrentLevel());
        return localizedDescription.ToString().Replace("{COST_REDUCTION}", reductionValue.ToString());
    }

    /// <summary>
    /// The title shows current over max level, so level 3 of 10 reads "(LV.3/10)".
    /// </summary>
    public override string GetDescription()
    {
        return string.Format("Bargain\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
