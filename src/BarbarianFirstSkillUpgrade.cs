/*
 * Shows the barbarian's first upgrade as a min and max damage pair from GetFuriousMinDamage and
 * GetFuriousMaxDamage. Each value method casts the hero to Barbarian, reads both numbers at the
 * current or next skill level and writes them, through GameContants.NumberToString, into
 * {MIN_DAMAGE} and {MAX_DAMAGE} of the inherited localized template.
 */
using I2.Loc;

public class BarbarianFirstSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Barbarian.Value;
    }

    public override string GetSkillBeforeValue()
    {
        // If GetHero is not a Barbarian the cast gives null and the calls that follow throw.
        Barbarian barbarian = GetHero() as Barbarian;
        int currentSkillLevel = GetCurrentSkillLevel();

        float minBonusDamage = barbarian.GetFuriousMinDamage(currentSkillLevel);
        float maxBonusDamage = barbarian.GetFuriousMaxDamage(currentSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage));
    }

    public override string GetSkillAfterValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int nextSkillLevel = GetNextSkillLevel();

        float minBonusDamage = barbarian.GetFuriousMinDamage(nextSkillLevel);
        float maxBonusDamage = barbarian.GetFuriousMaxDamage(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage));
    }
}
