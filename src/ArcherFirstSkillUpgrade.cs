/*
 * Fills the inherited localized template for the archer's first upgrade. Each value method casts
 * GetHero to Archer, reads the min and max bonus damage for one skill level and puts them into
 * {MIN_DAMAGE} and {MAX_DAMAGE}. The before text uses the current level and the after text the
 * next level, so the two texts show the change an upgrade makes.
 */
using I2.Loc;

public class ArcherFirstSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Archer.Value;
    }

    public override string GetSkillBeforeValue()
    {
        Archer archer = GetHero() as Archer;
        int currentSkillLevel = GetCurrentSkillLevel();

        float minBonusDamage = archer.GetMinDistanceBonusDamage(currentSkillLevel);
        float maxBonusDamage = archer.GetMaxDistanceBonusDamage(currentSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage));
    }

    public override string GetSkillAfterValue()
    {
        Archer archer = GetHero() as Archer;
        int nextSkillLevel = GetNextSkillLevel();
        float minBonusDamage = archer.GetMinDistanceBonusDamage(nextSkillLevel);
        float maxBonusDamage = archer.GetMaxDistanceBonusDamage(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage));
    }
}
