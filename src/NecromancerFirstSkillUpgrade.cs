/// <summary>
/// Fills the Necromancer's first skill texts with a minimum and a maximum explosion damage bonus.
/// The before text reads them at the saved skill level and the after text at the next level, each
/// from a Necromancer rebuilt through GetHero.
/// </summary>
public class NecromancerFirstSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Necromancer.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        int skillLevel = GetCurrentSkillLevel ();
        float minDamage = necromancer.GetMinExplosionDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxExplosionDamageBonus (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_EXPLOSION_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_EXPLOSION_DAMAGE}", GameContants.NumberToString(maxDamage));
    }

    public override string GetSkillAfterValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        // GetNextSkillLevel stops at MAX_SKILL_LEVEL - 1, so a maxed skill shows its current
        // values here as well.
        int skillLevel = GetNextSkillLevel ();
        float minDamage = necromancer.GetMinExplosionDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxExplosionDamageBonus (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_EXPLOSION_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_EXPLOSION_DAMAGE}", GameContants.NumberToString(maxDamage));
    }
}
