/// <summary>
/// Fills the Knight's second skill texts with the maximum health bonus, read at the saved skill
/// level for the before text and at the clamped next level for the after text.
/// </summary>
public class KnightSecondSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Knight.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Knight knight = GetHero () as Knight;
        int skillLevel = GetCurrentSkillLevel ();
        float health = knight.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }

    public override string GetSkillAfterValue ()
    {
        Knight knight = GetHero () as Knight;
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        float health = knight.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }
}
