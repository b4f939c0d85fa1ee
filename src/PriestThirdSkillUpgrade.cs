/// <summary>
/// Fills the Priest's third skill texts with the health regeneration percentage bonus, read at the
/// saved skill level for the before text and at the clamped next level for the after text.
/// </summary>
public class PriestThirdSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Priest.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Priest priest = GetHero () as Priest;
        int skillLevel = GetCurrentSkillLevel ();
        float bonus = priest.GetHealthRegenPercentageBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{HEALTH_REGEN_BONUS}", GameContants.NumberToString(bonus));
    }

    public override string GetSkillAfterValue ()
    {
        Priest priest = GetHero () as Priest;
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        float bonus = priest.GetHealthRegenPercentageBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{HEALTH_REGEN_BONUS}", GameContants.NumberToString(bonus));
    }
}
