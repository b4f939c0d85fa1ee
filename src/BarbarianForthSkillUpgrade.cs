/*
 * Builds the barbarian's fourth upgrade texts. The description puts a permanent bonus max count
 * into its own localized string. The before and after values fill three numbers, the permanent min
 * and max damage bonus and a health restore bonus, read at the current or next skill level.
 */
using I2.Loc;

public class BarbarianForthSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Barbarian.Value;
    }

    public override string GetSkillDescription()
    {
        // The key ends in 3 for this fourth upgrade, and the count goes through plain ToString
        // instead of GameContants.NumberToString.
        Barbarian barbarian = GetHero() as Barbarian;
        // The max count is read at the hero's current skill-3 level only, so it sits in the
        // description and not in the before and after values.
        return (((LocalizedString)"skill_info_barbarian_3_description").ToString())
           .Replace("{FURIOUS_BONUS_MAX_COUNT}", barbarian.GetPermanentBonusMaxCount().ToString());
    }

    public override string GetSkillBeforeValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int currentSkillLevel = GetCurrentSkillLevel();

        float minBonusDamage = barbarian.GetPermanentMinDamageBonus(currentSkillLevel);
        float maxBonusDamage = barbarian.GetPermanentMaxDamageBonus(currentSkillLevel);
        float healthRestoreBonus = barbarian.GetHealthRestoreBonus(currentSkillLevel);

        // The three Replace calls chain on one copy of the template, and a placeholder the
        // template does not contain leaves the text unchanged, with no error.
        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage))
            .Replace("{HEALTH_RESTORATION_BONUS}", GameContants.NumberToString(healthRestoreBonus));
    }

    public override string GetSkillAfterValue()
    {
        Barbarian barbarian = GetHero() as Barbarian;
        int nextSkillLevel = GetNextSkillLevel();

        float minBonusDamage = barbarian.GetPermanentMinDamageBonus(nextSkillLevel);
        float maxBonusDamage = barbarian.GetPermanentMaxDamageBonus(nextSkillLevel);
        float healthRestoreBonus = barbarian.GetHealthRestoreBonus(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(minBonusDamage))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(maxBonusDamage))
            .Replace("{HEALTH_RESTORATION_BONUS}", GameContants.NumberToString(healthRestoreBonus));
    }

}
