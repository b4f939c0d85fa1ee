using UnityEngine;

/// <summary>
/// Every text method returns the same fixed label, so the before, after and description views
/// always match.
/// </summary>
public class ConvertGoldToGem : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.ConvertGoldToGem.Value;
    }

    public override string GetAfterValue() {
        return "Convert gold to gem";
    }

    public override string GetBeforeValue() {
        return "Convert gold to gem";
    }

    public override string GetDescription() {
        return "Convert gold to gem";
    }
}
