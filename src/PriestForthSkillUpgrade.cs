/// <summary>
/// Fills the Priest's fourth skill texts with a reduced heal cost and a heal bonus from missing
/// health. The before text reads them at the saved skill level and the after text at the next
/// level, each from a Priest rebuilt through GetHero.
/// </summary>
public class PriestForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Priest.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Priest priest = GetHero () as Priest;
        int skillLevel = GetCurrentSkillLevel ();
        float reduce = priest.GetReducedHealCost (skillLevel);
        float healMissingHealth = priest.GetHealBonusFromMissingHealth (skillLevel);

        return localizedBonusString.ToString()
            .Replace("{REDUCED_HEAL_COST}", GameContants.NumberToString(reduce))
            .Replace ("{HEAL_BONUS_FROM_MISSING_HEALTH}", GameContants.NumberToString(healMissingHealth));
    }

    public override string GetSkillAfterValue ()
    {
        Priest priest = GetHero () as Priest;
        // At the skill cap, the next level equals the current one, so both texts show the same
        // numbers.
        int skillLevel = GetNextSkillLevel ();
        float reduce = priest.GetReducedHealCost (skillLevel);
        float healMissingHealth = priest.GetHealBonusFromMissingHealth (skillLevel);

        return localizedBonusString.ToString()
            .Replace("{REDUCED_HEAL_COST}", GameContants.NumberToString(reduce))
            .Replace ("{HEAL_BONUS_FROM_MISSING_HEALTH}", GameContants.NumberToString(healMissingHealth));
    }
}
