/// <summary>
/// Fills the Druid's fourth skill texts with two values for one skill level: a same-target attack
/// bonus and a protector attack count bonus. The before text uses the saved skill level and the
/// after text uses the next level, and both rebuild the Druid through GetHero.
/// </summary>
public class DruidForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Druid.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Druid druid = GetHero () as Druid;
        int count = druid.GetProtectorAttackCountBonus (skillLevel);
        float bonus = druid.GetSameTargetAttackBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{DRUID_TITAN_DAMAGE_BONUS}", GameContants.NumberToString(bonus))
            .Replace("{PROTECTOR_ATTACK_COUNT_BONUS}", count.ToString());
    }

    public override string GetSkillAfterValue ()
    {
        // The next level is clamped to the cap, so at the top level these numbers equal the before
        // values.
        int skillLevel = GetNextSkillLevel ();
        Druid druid = GetHero () as Druid;
        int count = druid.GetProtectorAttackCountBonus (skillLevel);
        float bonus = druid.GetSameTargetAttackBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{DRUID_TITAN_DAMAGE_BONUS}", GameContants.NumberToString(bonus))
            .Replace("{PROTECTOR_ATTACK_COUNT_BONUS}", count.ToString());
    }
}
