/// <summary>
/// Fills the Paladin's first skill texts with three mark damage values for one skill level: a
/// minimum and a maximum scaled from damage, and one scaled from health. The before text uses the
/// saved skill level and the after text uses the next level. Both rebuild the Paladin through
/// GetHero after the level has been read.
/// </summary>
public class PaladinFirstSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Paladin.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float minDamage = paladin.GetMinMarkDamageFromDamageRatio (skillLevel);
        float maxDamage = paladin.GetMaxMarkDamageFromDamageRatio (skillLevel);
        float damageFromHealth = paladin.GetMarkDamageFromHpRatio (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{MARK_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }

    public override string GetSkillAfterValue ()
    {
        // GetNextSkillLevel is clamped, so a maxed skill shows its current mark damage values here
        // too.
        int skillLevel = GetNextSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float minDamage = paladin.GetMinMarkDamageFromDamageRatio (skillLevel);
        float maxDamage = paladin.GetMaxMarkDamageFromDamageRatio (skillLevel);
        float damageFromHealth = paladin.GetMarkDamageFromHpRatio (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{MARK_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }
}
