/*
 * Shows the barbarian's third upgrade as a critical chance and a critical damage bonus. Each value
 * method casts the hero to Barbarian, reads both bonuses for one skill level and writes them into
 * {CRITICAL_CHANCE_BONUS} and {CRITICAL_DAMAGE_BONUS} of the inherited template. The before text
 * uses the current level and the after text the next one.
 */
using I2.Loc;

public class BarbarianThirdSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Barbarian.Value;
    }

    public override string GetSkillBeforeValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int currentSkillLevel = GetCurrentSkillLevel();

        float criticalBonus = barbarian.GetCriticalBonus(currentSkillLevel);
        float criticalDamageBonus = barbarian.GetCriticalDamageBonus(currentSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalBonus))
            .Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
    }

    public override string GetSkillAfterValue()
    {
        // Same reads as the before text, only at GetNextSkillLevel, so the two texts differ just
        // by the level passed.
        Barbarian barbarian = GetHero() as Barbarian;
        int nextSkillLevel = GetNextSkillLevel();

        float criticalBonus = barbarian.GetCriticalBonus(nextSkillLevel);
        float criticalDamageBonus = barbarian.GetCriticalDamageBonus(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalBonus))
            .Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
    }
}
