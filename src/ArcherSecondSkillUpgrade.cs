/*
 * Shows the archer's second upgrade as an evasion bonus. Each value method reads GetEvasionBonus
 * at the current or next skill level and writes it into the {EVASION_BONUS} placeholder of the
 * inherited localized template, giving the before and after texts of the upgrade.
 */
using I2.Loc;

public class ArcherSecondSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Archer.Value;
    }

    public override string GetSkillBeforeValue()
    {
        Archer archer = GetHero() as Archer;
        int currentSkillLevel = GetCurrentSkillLevel();
        float evasionBonus = archer.GetEvasionBonus(currentSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{EVASION_BONUS}", GameContants.NumberToString(evasionBonus));
    }

    public override string GetSkillAfterValue()
    {
        Archer archer = GetHero() as Archer;
        int nextSkillLevel = GetNextSkillLevel();
        float evasionBonus = archer.GetEvasionBonus(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{EVASION_BONUS}", GameContants.NumberToString(evasionBonus));
    }
}
