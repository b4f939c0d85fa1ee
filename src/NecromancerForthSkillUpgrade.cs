/*
 * Builds the description and the before and after texts for the Necromancer's fourth skill. The
 * description shows a maximum attack count read without a skill level. Each text call rebuilds the
 * Necromancer and reads, for one skill level, the maximum soul count, the value of
 * GetAmplifyDamage, and a minimum and a maximum soul damage bonus.
 */
using I2.Loc;

public class NecromancerForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Necromancer.Value;
    }

    public override string GetSkillDescription ()
    {
        Necromancer necromancer = GetHero () as Necromancer;

        // GetReducedDamageResistanceMaxCount takes no skill level, so this text does not change as
        // the skill levels up. Its value is written with plain ToString.
        return ((LocalizedString)"skill_info_necromancer_3_description")
            .ToString().Replace ("{MAX_REDUCED_DAMAGE_ATTACK_COUNT}", necromancer.GetReducedDamageResistanceMaxCount().ToString());
    }

    public override string GetSkillBeforeValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        int skillLevel = GetCurrentSkillLevel ();
        // The soul count is an int and goes into {MAX_SOUL} through plain ToString.
        int count = necromancer.GetMaxSoulCount (skillLevel);
        float damageResistance = necromancer.GetAmplifyDamage (skillLevel);
        float minDamage = necromancer.GetMinSoulDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxSoulDamageBonus (skillLevel);

        // The damage resistance value always shows two decimals, unlike the damage values, which
        // use NumberToString.
        return localizedBonusString.ToString ()
            .Replace ("{MAX_SOUL}", count.ToString())
            .Replace ("{REDUCED_DAMAGE_RESISTANCE}", damageResistance.ToString("0.00"))
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }

    public override string GetSkillAfterValue ()
    {
        Necromancer necromancer = GetHero () as Necromancer;
        // This uses the clamped next level. The after text formats each value the same way as the
        // before text.
        int skillLevel = GetNextSkillLevel ();
        int count = necromancer.GetMaxSoulCount (skillLevel);
        float damageResistance = necromancer.GetAmplifyDamage (skillLevel);
        float minDamage = necromancer.GetMinSoulDamageBonus (skillLevel);
        float maxDamage = necromancer.GetMaxSoulDamageBonus (skillLevel);
        
        return localizedBonusString.ToString ()
            .Replace ("{MAX_SOUL}", count.ToString())
            .Replace ("{REDUCED_DAMAGE_RESISTANCE}", damageResistance.ToString("0.00"))
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }
}
