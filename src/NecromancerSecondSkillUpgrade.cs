/// <summary>
/// Fills the Necromancer's second skill texts with a minimum and a maximum damage bonus. The before
/// text reads them at the saved skill level and the after text at the next level, each from a
/// Necromancer rebuilt through GetHero.
/// </summary>
public class NecromancerSecondSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Necromancer.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        int skillLevel = GetCurrentSkillLevel ();
        float minDamage = necromancer.GetMinDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxDamageBonus (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }

    public override string GetSkillAfterValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        // At the cap, the next level equals the current one, so both texts match.
        int skillLevel = GetNextSkillLevel ();
        float minDamage = necromancer.GetMinDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxDamageBonus (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }
}
