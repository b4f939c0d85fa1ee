/// <summary>
/// Upgrade entry for the HeroPool party upgrade. Before and after texts put the hero-pool table's
/// whole number for the current and the next level into {ATTRACT_HERO_NUMBER} unscaled, so a table
/// value of 3 shows as 3.
/// </summary>
public class HeroPoolUpgrade : UpgradeItem 
{
    public override string GetUpgradeType() 
    {
        return GameContants.PartyUpgrade.HeroPool.Value;
    }

    public override string GetAfterValue()
    {
        int heroPoolValue = GameContants.GetHeroPoolValue((int)GetNextLevel());

        return localizedDescription.ToString()
            .Replace("{ATTRACT_HERO_NUMBER}", heroPoolValue.ToString());
    }

    public override string GetBeforeValue()
    {
        int heroPoolValue = GameContants.GetHeroPoolValue((int)GetCurrentLevel());

        return localizedDescription.ToString()
            .Replace("{ATTRACT_HERO_NUMBER}", heroPoolValue.ToString());
    }

    public override string GetDescription()
    {
        return $"Merchant's attraction\n(LV.{GetCurrentLevel()}/{GetMaxLevel()})";
    }
}
