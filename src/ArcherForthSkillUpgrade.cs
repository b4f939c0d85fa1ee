/*
 * Builds the archer's fourth upgrade texts. The description fills in two charge values that take
 * no skill level. The before and after values each add two bonuses, the silver arrow bonus and the
 * one from critical damage, at the current or next skill level. They write the totals into the
 * inherited template's min and max placeholders.
 */
using I2.Loc;

public class ArcherForthSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Archer.Value;
    }

    public override string GetSkillDescription()
    {
        Archer archer = GetHero() as Archer;
        // The key ends in 3 for this fourth upgrade. The charge numbers use plain ToString rather
        // than GameContants.NumberToString, so they print in the default number format.
        return (((LocalizedString)"skill_info_archer_3_description").ToString())
           .Replace("{CHARGE_PER_DISTANCE}", archer.GetChargePerDistance().ToString())
           .Replace("{CHARGE_PER_CRIT}", archer.GetChargePerCrit().ToString());
    }

    public override string GetSkillBeforeValue()
    {
        Archer archer = GetHero() as Archer;
        int currentSkillLevel = GetCurrentSkillLevel();

        float minSilverArrowDamageBonus = archer.GetMinSilverArrowDamageBonus(currentSkillLevel);
        float maxSilverArrowDamageBonus = archer.GetMaxSilverArrowDamageBonus(currentSkillLevel);

        float minSilverArrowBonusDamageFromCriticalDamage = archer.GetMinSilverArrowBonusDamageFromCriticalDamage(currentSkillLevel);
        float maxSilverArrowBonusDamageFromCriticalDamage = archer.GetMaxSilverArrowBonusDamageFromCriticalDamage(currentSkillLevel);

        // The player sees one total per bound: a base min of 10 and a min from critical damage of
        // 5 show as 15, and the max placeholder is summed the same way.
        return (localizedBonusString.ToString())
            .Replace("{MIN_SILVER_ARROW_DAMAGE_BONUS}", GameContants.NumberToString(minSilverArrowDamageBonus + minSilverArrowBonusDamageFromCriticalDamage))
            .Replace("{MAX_SILVER_ARROW_DAMAGE_BONUS}", GameContants.NumberToString(maxSilverArrowDamageBonus + maxSilverArrowBonusDamageFromCriticalDamage));
    }

    public override string GetSkillAfterValue()
    {
        Archer archer = GetHero() as Archer;
        int nextSkillLevel = GetNextSkillLevel();

        float minSilverArrowDamageBonus = archer.GetMinSilverArrowDamageBonus(nextSkillLevel);
        float maxSilverArrowDamageBonus = archer.GetMaxSilverArrowDamageBonus(nextSkillLevel);

        float minSilverArrowBonusDamageFromCriticalDamage = archer.GetMinSilverArrowBonusDamageFromCriticalDamage(nextSkillLevel);
        float maxSilverArrowBonusDamageFromCriticalDamage = archer.GetMaxSilverArrowBonusDamageFromCriticalDamage(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{MIN_SILVER_ARROW_DAMAGE_BONUS}", GameContants.NumberToString(minSilverArrowDamageBonus + minSilverArrowBonusDamageFromCriticalDamage))
            .Replace("{MAX_SILVER_ARROW_DAMAGE_BONUS}", GameContants.NumberToString(maxSilverArrowDamageBonus + maxSilverArrowBonusDamageFromCriticalDamage));
    }
}
