/// <summary>
/// Fills the Druid's second skill texts with a minimum and a maximum damage bonus for one skill
/// level. The before text reads them at the saved level and the after text at the next level, each
/// from a Druid rebuilt through GetHero.
/// </summary>
public class DruidSecondSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Druid.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Druid druid = GetHero () as Druid;
        float minDamage = druid.GetMinDamageBonus (skillLevel);
        float maxDamage = druid.GetMaxDamageBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }

    public override string GetSkillAfterValue ()
    {
        // GetNextSkillLevel is clamped to MAX_SKILL_LEVEL - 1, so once the skill is maxed this
        // shows the same bonuses as GetSkillBeforeValue.
        int skillLevel = GetNextSkillLevel ();
        Druid druid = GetHero () as Druid;
        Stats protectorStats = druid.GetProtectorStats (skillLevel);
        float minDamage = druid.GetMinDamageBonus (skillLevel);
        float maxDamage = druid.GetMaxDamageBonus (skillLevel);

        return localizedBonusString.ToString()
            .Replace ("{MIN_DAMAGE}", GameContants.NumberToString(minDamage))
            .Replace ("{MAX_DAMAGE}", GameContants.NumberToString(maxDamage));
    }
}
