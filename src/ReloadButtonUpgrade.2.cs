using UnityEngine;

public class ReloadButtonUpgrade : UpgradeItem
{
    public override string GetUpgradeType() {
        return GameContants.PartyUpgrade.ReloadButtonUpgrade.Value;
    }

    /// <summary>
    /// The after text is empty, so only the before text carries the description.
    /// </summary>
    public override string GetAfterValue() {
        return string.Empty;
    }

    public override string GetBeforeValue() {
        return localizedDescription;
    }

    public override string GetDescription()
    {
        return string.Format("Call out\n(LV.{0}/{1})", GetCurrentLevel(), GetMaxLevel());
    }
}
