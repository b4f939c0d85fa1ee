/*
 * Builds the description and the before and after texts for the Priest's first skill. The
 * description shows the charge the Priest needs for a heal. Each text call rebuilds the Priest and
 * reads, for one skill level, the heal's health cost, the heal from health, and the minimum and
 * maximum heal from damage.
 */
using I2.Loc;

public class PriestFirstSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Priest.Value;
    }

    public override string GetSkillDescription ()
    {
        Priest priest = GetHero () as Priest;

        // RequiredChargeForHeal is read from the rebuilt Priest without a skill level argument,
        // and is written with plain ToString.
        return ((LocalizedString)"skill_info_priest_0_description")
            .ToString().Replace ("{PRIEST_HEAL_ATTACK_COUNT}", priest.RequiredChargeForHeal.ToString());
    }

    public override string GetSkillBeforeValue ()
    {
        Priest priest = GetHero () as Priest;
        int skillLevel = GetCurrentSkillLevel ();
        float cost = priest.GetHealCost (skillLevel);
        float healFromHp = priest.GetHealFromHp (skillLevel);
        float minHealFromDamage = priest.GetMinHealFromDamage (skillLevel);
        float maxHealFromDamage = priest.GetMaxHealFromDamage (skillLevel);

        // The heal-from-damage values go into the {MIN_DAMAGE} and {MAX_DAMAGE} tokens, and the
        // heal from health goes into {HEAL_VALUE_FROM_HEALTH}.
        return localizedBonusString.ToString()
            .Replace("{HEAL_HEALTH_COST}", GameContants.NumberToString(cost))
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minHealFromDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxHealFromDamage))
            .Replace ("{HEAL_VALUE_FROM_HEALTH}", GameContants.NumberToString(healFromHp));
    }

    public override string GetSkillAfterValue ()
    {
        Priest priest = GetHero () as Priest;
        // This uses the clamped next level, so a maxed skill repeats its before values.
        int skillLevel = GetNextSkillLevel ();
        float cost = priest.GetHealCost (skillLevel);
        float healFromHp = priest.GetHealFromHp (skillLevel);
        float minHealFromDamage = priest.GetMinHealFromDamage (skillLevel);
        float maxHealFromDamage = priest.GetMaxHealFromDamage (skillLevel);

        return localizedBonusString.ToString()
            .Replace("{HEAL_HEALTH_COST}", GameContants.NumberToString(cost))
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minHealFromDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxHealFromDamage))
            .Replace ("{HEAL_VALUE_FROM_HEALTH}", GameContants.NumberToString(healFromHp));
    }
}
