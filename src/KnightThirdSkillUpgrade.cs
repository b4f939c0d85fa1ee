/// <summary>
/// Fills the Knight's third skill texts with the health regeneration percentage bonus, read at the
/// saved skill level for the before text and at the clamped next level for the after text.
/// </summary>
public class KnightThirdSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Knight.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Knight knight = GetHero () as Knight;
        int skillLevel = GetCurrentSkillLevel ();
        float bonus = knight.GetHealthRegenPercentageBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{HEALTH_REGEN_BONUS}", GameContants.NumberToString(bonus));
    }

    public override string GetSkillAfterValue ()
    {
        Knight knight = GetHero () as Knight;
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        float bonus = knight.GetHealthRegenPercentageBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{HEALTH_REGEN_BONUS}", GameContants.NumberToString(bonus));
    }
}
