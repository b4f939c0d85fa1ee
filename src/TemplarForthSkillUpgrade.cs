/*
 * Builds the description and the before and after texts for the Templar's fourth skill. The
 * description shows a maximum time count read without a skill level. Each text call rebuilds the
 * Templar and reads, for one skill level, the health bonus from the shield and the damage
 * reduction bonus for the shield.
 */
using I2.Loc;

public class TemplarForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Templar.Value;
    }

    public override string GetSkillDescription ()
    {
        Templar templar = GetHero () as Templar;

        // GetHealthBonusFromShieldMaxTime takes no skill level and is written with plain ToString.
        return ((LocalizedString)"skill_info_templar_3_description")
            .ToString().Replace ("{SHILED_HEALTH_BONUS_MAX_COUNT}", templar.GetHealthBonusFromShieldMaxTime().ToString());
    }

    public override string GetSkillBeforeValue ()
    {
        Templar templar = GetHero () as Templar;
        int skillLevel = GetCurrentSkillLevel ();
        float healthBonus = templar.GetHealthBonusFromShield (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{SHIELD_HEALTH_BONUS}", GameContants.NumberToString(healthBonus))
            .Replace ("{DAMAGE_REDUCTION_BONUS}", templar.GetDamageReductionBonusForShield(skillLevel).ToString());
    }

    public override string GetSkillAfterValue ()
    {
        Templar templar = GetHero () as Templar;
        // At the cap, the next level equals the current one, so both texts match.
        int skillLevel = GetNextSkillLevel ();
        float healthBonus = templar.GetHealthBonusFromShield (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{SHIELD_HEALTH_BONUS}", GameContants.NumberToString(healthBonus))
            .Replace ("{DAMAGE_REDUCTION_BONUS}", templar.GetDamageReductionBonusForShield(skillLevel).ToString());
    }
}
