/// <summary>
/// Fills the Druid's third skill texts with the maximum health bonus, read at the saved skill level
/// for the before text and at the next level for the after text.
/// </summary>
public class DruidThirdSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Druid.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Druid druid = GetHero () as Druid;
        float health = druid.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }

    public override string GetSkillAfterValue ()
    {
        // At the cap, the next level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        Druid druid = GetHero () as Druid;
        float health = druid.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }
}
