/*
 * Builds the description and the before and after texts for the Knight's first skill. Each text
 * call rebuilds the Knight through GetHero and reads three values for one skill level: the minimum
 * and maximum reflect damage scaled from attack damage, and the reflect damage from health. These
 * fill the three placeholders of the bonus template.
 */
using I2.Loc;

/// <summary>
/// Knight skill 0. The reflect chance is the knight's final chance (base plus the skill-3 bonus)
/// and does not depend on this skill's level.
/// </summary>
public class KnightFirstSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Knight.Value;
    }

    public override string GetSkillDescription ()
    {
        // The Knight is rebuilt at its saved hero level only to read the final reflect chance,
        // which is written with plain ToString rather than NumberToString.
        Knight knight = GetHero () as Knight;

        return ((LocalizedString)"skill_info_knight_0_description")
            .ToString().Replace ("{REFLECT_CHANCE}", knight.GetFinalReflectChance ().ToString ());
    }

    public override string GetSkillBeforeValue ()
    {
        Knight knight = GetHero () as Knight;
        int skillLevel = GetCurrentSkillLevel ();
        float minDamage = knight.GetMinReflectDamageFromAttackDamage (skillLevel);
        float maxDamage = knight.GetMaxReflectDamageFromAttackDamage (skillLevel);
        float damageFromHealth = knight.GetReflectDamageFromHealth (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_REFLECT_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_REFLECT_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{REFLECT_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }

    public override string GetSkillAfterValue ()
    {
        Knight knight = GetHero () as Knight;
        // This uses the clamped next level, so at the cap the after text matches the before text.
        int skillLevel = GetNextSkillLevel ();
        float minDamage = knight.GetMinReflectDamageFromAttackDamage (skillLevel);
        float maxDamage = knight.GetMaxReflectDamageFromAttackDamage (skillLevel);
        float damageFromHealth = knight.GetReflectDamageFromHealth (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_REFLECT_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_REFLECT_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{REFLECT_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }
}
