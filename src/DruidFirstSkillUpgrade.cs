/*
 * Shows the druid's first upgrade. For the current or next skill level, each value method reads a
 * protector attack count, a damage amount from GetSacrifiedDamage and a Stats object for the
 * protector. It writes these into four placeholders of the inherited localized template.
 */
using I2.Loc;

public class DruidFirstSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.Druid.Value;
    }

    public override string GetSkillBeforeValue()
    {
        int currentSkillLevel = GetCurrentSkillLevel();
        Druid druid = GetHero() as Druid;
        int protectorAttackCount = druid.GetProtectorAttackCount(currentSkillLevel);
        int sacrificedDamage = druid.GetSacrifiedDamage(currentSkillLevel);
        // Only the Max value of the protector's minAttack and maxAttack stats reaches the text.
        Stats protectorStats = druid.GetProtectorStats(currentSkillLevel);

        // The attack count is an int printed with plain ToString, while the damage numbers go
        // through GameContants.NumberToString.
        return (localizedBonusString.ToString())
            .Replace("{REDUCED_DAMAGE}", GameContants.NumberToString(sacrificedDamage))
            .Replace("{PROTECTOR_ATTACK_COUNT}", protectorAttackCount.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(protectorStats.minAttack.Max))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(protectorStats.maxAttack.Max));
    }

    public override string GetSkillAfterValue()
    {
        int nextSkillLevel = GetNextSkillLevel();
        Druid druid = GetHero() as Druid;
        int protectorAttackCount = druid.GetProtectorAttackCount(nextSkillLevel);
        int sacrificedDamage = druid.GetSacrifiedDamage(nextSkillLevel);
        Stats protectorStats = druid.GetProtectorStats(nextSkillLevel);

        return (localizedBonusString.ToString())
            .Replace("{REDUCED_DAMAGE}", GameContants.NumberToString(sacrificedDamage))
            .Replace("{PROTECTOR_ATTACK_COUNT}", protectorAttackCount.ToString())
            .Replace("{MIN_DAMAGE}", GameContants.NumberToString(protectorStats.minAttack.Max))
            .Replace("{MAX_DAMAGE}", GameContants.NumberToString(protectorStats.maxAttack.Max));
    }
}
