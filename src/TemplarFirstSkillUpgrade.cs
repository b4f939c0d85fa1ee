/*
 * Builds the description and the before and after texts for the Templar's first skill. The
 * description shows an attack count read from the Templar without a skill level. Each text call
 * rebuilds the Templar and reads, for one skill level, a shield damage reduction bonus, a minimum
 * and a maximum reflect damage from damage, and a reflect damage from health.
 */
using I2.Loc;

public class TemplarFirstSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Templar.Value;
    }

    public override string GetSkillDescription ()
    {
        Templar templar = GetHero () as Templar;

        // GetRequireTimeForCreatingShieldMaxCount takes no skill level, so this description stays
        // the same across skill levels. Its value is written with plain ToString.
        return ((LocalizedString)"skill_info_templar_0_description")
            .ToString().Replace ("{ATTACK_TIME_BEFORE_CREATE_SHIELD}", templar.GetRequireTimeForCreatingShieldMaxCount().ToString());
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Templar templar = GetHero () as Templar;
        float shieldReduction = templar.GetShieldDamageReductionBonus (skillLevel);
        float minDamage = templar.GetMinReflectDamageFromDamage (skillLevel);
        float maxDamage = templar.GetMaxReflectDamageFromDamage (skillLevel);
        float damageFromHealth = templar.GetReflectDamageFromHp (skillLevel);

        // The reflect damage from health fills the {SHIELD_DAMAGE_FROM_HEALTH} token, and the
        // shield reduction fills {SHIELD_DAMAGE_REDUCTION_BONUS}.
        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{SHIELD_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth))
            .Replace ("{SHIELD_DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(shieldReduction));
    }

    public override string GetSkillAfterValue ()
    {
        // This uses the clamped next level, so at the cap these values repeat the before text.
        int skillLevel = GetNextSkillLevel ();
        Templar templar = GetHero () as Templar;
        float shieldReduction = templar.GetShieldDamageReductionBonus (skillLevel);
        float minDamage = templar.GetMinReflectDamageFromDamage (skillLevel);
        float maxDamage = templar.GetMaxReflectDamageFromDamage (skillLevel);
        float damageFromHealth = templar.GetReflectDamageFromHp (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{SHIELD_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth))
            .Replace ("{SHIELD_DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(shieldReduction));
    }
}
