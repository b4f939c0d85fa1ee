/// <summary>
/// Upgrade entry for the ReloadButtonUpgrade kind. The current-level text is the localized
/// description with no placeholders filled. The next-level text is always an empty string.
/// </summary>
public class ReloadButtonUpgrade : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.ReloadButtonUpgrade.Value;
    }

    public override string GetAfterValue()
    {
        return string.Empty;
    }

    public override string GetBeforeValue()
    {
        return this.localizedDescription;
    }

    public override string GetDescription()
    {
        return $"Call out\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
