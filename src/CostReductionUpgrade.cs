/// <summary>
/// Upgrade entry for the CostReductionBonus party upgrade. GetBeforeValue and GetAfterValue fill
/// the {COST_REDUCTION} placeholder in the same localized template, using the cost-reduction table
/// at the current and the next level. The table value is scaled by 100 to a percentage, so 0.25
/// shows as 25. The description gives the title and the current/max level.
/// </summary>
public class CostReductionUpgrade : UpgradeItem
{
    public override string GetUpgradeType()
    {
        return GameContants.PartyUpgrade.CostReductionBonus.Value;
    }

    public override string GetAfterValue()
    {
        double costReduction = GameContants.GetCostRecudtionValue((int)GetNextLevel()) * 100;

        return localizedDescription.ToString()
            .Replace("{COST_REDUCTION}", costReduction.ToString());
    }

    public override string GetBeforeValue()
    {
        double costReduction = GameContants.GetCostRecudtionValue((int)GetCurrentLevel()) * 100;

        return localizedDescription.ToString()
            .Replace("{COST_REDUCTION}", costReduction.ToString());
    }

    public override string GetDescription()
    {
        return $"Bargain\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
