/// <summary>
/// Fills the Necromancer's third skill texts with the maximum health bonus, read at the saved skill
/// level for the before text and at the clamped next level for the after text.
/// </summary>
public class NecromancerThirdSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Necromancer.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        int skillLevel = GetCurrentSkillLevel ();
        float health = necromancer.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }

    public override string GetSkillAfterValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        // At the cap, this level equals the current one.
        int skillLevel = GetNextSkillLevel ();
        float health = necromancer.GetHealthBonus (skillLevel);

        return localizedBonusString.ToString().Replace ("{MAX_HEALTH_BONUS}", GameContants.NumberToString(health));
    }
}
