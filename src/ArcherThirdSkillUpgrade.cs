/*
 * Shows the archer's third upgrade as two critical bonuses. Each value method casts the hero to
 * Archer, reads the critical chance and critical damage bonus for one skill level and writes them
 * into the inherited template. The before text uses the current level and the after text the next
 * one.
 */
using I2.Loc;

public class ArcherThirdSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Archer.Value;
    }

    public override string GetSkillBeforeValue()
    {
        Archer archer = GetHero() as Archer;
        int currentSkillLevel = GetCurrentSkillLevel();

        float criticalBonus = archer.GetCriticalBonus(currentSkillLevel);
        float criticalDamageBonus = archer.GetCriticalDamageBonus(currentSkillLevel);

        // Each placeholder is replaced on its own, so one the template does not contain leaves the
        // text unchanged and its number is simply not shown.
        return (localizedBonusString.ToString())
            .Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalBonus))
            .Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
    }

    public override string GetSkillAfterValue()
    {
        Archer archer = GetHero() as Archer;
        int nextSkillLevel = GetNextSkillLevel();

        float criticalBonus = archer.GetCriticalBonus(nextSkillLevel);
        float criticalDamageBonus = archer.GetCriticalDamageBonus(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{CRITICAL_CHANCE_BONUS}", GameContants.NumberToString(criticalBonus))
            .Replace("{CRITICAL_DAMAGE_BONUS}", GameContants.NumberToString(criticalDamageBonus));
    }
}
