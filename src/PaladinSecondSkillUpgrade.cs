/// <summary>
/// Fills the Paladin's second skill texts with the maximum health bonus, read at the saved skill
/// level for the before text and at the clamped next level for the after text.
/// </summary>
public class PaladinSecondSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Paladin.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float health = paladin.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }

    public override string GetSkillAfterValue ()
    {
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float health = paladin.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }
}
