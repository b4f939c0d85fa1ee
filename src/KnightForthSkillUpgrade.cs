/*
 * Builds the description and the before and after texts for the Knight's fourth skill. The
 * description shows a reflect time bonus read without a skill level. Each text call rebuilds the
 * Knight and reads, for one skill level, a reflect chance bonus, a minimum and a maximum reflect
 * damage bonus, and a reflect damage bonus from health.
 */
using I2.Loc;

public class KnightForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Knight.Value;
    }

    public override string GetSkillDescription ()
    {
        // GetReflectTimeBonus takes no skill level, and its value is written with plain ToString.
        Knight knight = GetHero () as Knight;

        return ((LocalizedString)"skill_info_knight_3_description")
            .ToString().Replace ("{REFLECT_TIME}", knight.GetReflectTimeBonus ().ToString());
    }

    public override string GetSkillBeforeValue ()
    {
        Knight knight = GetHero () as Knight;
        int skillLevel = GetCurrentSkillLevel ();
        // The chance bonus is an int and is written with plain ToString, unlike the three damage
        // values.
        int chance = knight.GetReflectChanceBonus (skillLevel);
        float minDamage = knight.GetMinReflectDamageBonus (skillLevel);
        float maxDamage = knight.GetMaxReflectDamageBonus (skillLevel);
        float damageFromHealth = knight.GetReflectDamageBonusFromHealth (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{REFLECT_CHANCE_BONUS}", chance.ToString())
            .Replace ("{MIN_REFLECT_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_REFLECT_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{REFLECT_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }

    public override string GetSkillAfterValue ()
    {
        Knight knight = GetHero () as Knight;
        // At the skill cap, the next level equals the current one, so both texts show the same
        // numbers.
        int skillLevel = GetNextSkillLevel ();
        int chance = knight.GetReflectChanceBonus (skillLevel);
        float minDamage = knight.GetMinReflectDamageBonus (skillLevel);
        float maxDamage = knight.GetMaxReflectDamageBonus (skillLevel);
        float damageFromHealth = knight.GetReflectDamageBonusFromHealth (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{REFLECT_CHANCE_BONUS}", chance.ToString())
            .Replace ("{MIN_REFLECT_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_REFLECT_DAMAGE}", GameContants.NumberToString(maxDamage))
            .Replace ("{REFLECT_DAMAGE_FROM_HEALTH}", GameContants.NumberToString(damageFromHealth));
    }
}
