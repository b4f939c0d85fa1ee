/*
 * Shows the barbarian's second upgrade as a max health bonus. Each value method reads
 * GetHealthBonus at the current or next skill level and writes it into the {MAX_HEALTH_BONUS}
 * placeholder of the inherited localized template, giving the before and after texts. The cast to
 * Barbarian gives null for a hero of another class.
 */
using I2.Loc;

public class BarbarianSecondSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Barbarian.Value;
    }

    public override string GetSkillBeforeValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int currentSkillLevel = GetCurrentSkillLevel();
        float maxHealthBonus = barbarian.GetHealthBonus(currentSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(maxHealthBonus));
    }

    public override string GetSkillAfterValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int nextSkillLevel = GetNextSkillLevel();
        float maxHealthBonus = barbarian.GetHealthBonus(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MAX_HEALTH_BONUS}", GameContants.NumberToString(maxHealthBonus));
    }
}
