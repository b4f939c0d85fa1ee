/// <summary>
/// Fills the Paladin's third skill texts with the damage reduction bonus, read at the saved skill
/// level for the before text and at the clamped next level for the after text.
/// </summary>
public class PaladinThirdSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Paladin.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float reducation = paladin.GetDamageReductionBonus (skillLevel);

        return localizedBonusString.ToString ().Replace ("{DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(reducation));
    }

    public override string GetSkillAfterValue ()
    {
        // At the cap, this level equals the current one, so both texts match.
        int skillLevel = GetNextSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float reducation = paladin.GetDamageReductionBonus (skillLevel);

        return localizedBonusString.ToString ().Replace ("{DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(reducation));
    }
}
