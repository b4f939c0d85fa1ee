/// <summary>
/// Fills the Priest's second skill texts with the maximum health bonus, read at the saved skill
/// level for the before text and at the clamped next level for the after text.
/// </summary>
public class PriestSecondSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Priest.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Priest priest = GetHero () as Priest;
        int skillLevel = GetCurrentSkillLevel ();
        float health = priest.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }

    public override string GetSkillAfterValue ()
    {
        Priest priest = GetHero () as Priest;
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        float health = priest.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }
}
