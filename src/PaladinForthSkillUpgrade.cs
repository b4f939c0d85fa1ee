/// <summary>
/// Fills the Paladin's fourth skill texts with four values for one skill level: an added damage
/// reduction bonus, a minimum and a maximum mark heal bonus, and a mark heal bonus from health. The
/// before text uses the saved skill level and the after text uses the next level. Both rebuild the
/// Paladin through GetHero.
/// </summary>
public class PaladinForthSkillUpgrade : HeroSkillUpgrade 
{
    public override string GetHeroClass () 
    {
        return GameContants.HeroClass.Paladin.Value;
    }

    public override string GetSkillBeforeValue ()
    {
        int skillLevel = GetCurrentSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float reductionBonus = paladin.GetIncreaseDamageReductionBonus (skillLevel);
        float minHeal = paladin.GetMinMarkHealBonus (skillLevel);
        float maxHeal = paladin.GetMaxMarkHealBonus (skillLevel);
        float healFromHp = paladin.GetMarkHealBonusFromHp (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{ADDITIONAL_DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(reductionBonus))
            .Replace ("{MARK_HEAL_MIN_DAMAGE}", GameContants.NumberToString(minHeal))
            .Replace ("{MARK_HEAL_MAX_DAMAGE}", GameContants.NumberToString(maxHeal))
            .Replace ("{MARK_HEAL_HP}", GameContants.NumberToString(healFromHp));
    }

    public override string GetSkillAfterValue ()
    {
        // At the skill cap, the next level equals the current one, so all four values repeat the
        // before text.
        int skillLevel = GetNextSkillLevel ();
        Paladin paladin = GetHero () as Paladin;
        float reductionBonus = paladin.GetIncreaseDamageReductionBonus (skillLevel);
        float minHeal = paladin.GetMinMarkHealBonus (skillLevel);
        float maxHeal = paladin.GetMaxMarkHealBonus (skillLevel);
        float healFromHp = paladin.GetMarkHealBonusFromHp (skillLevel);

        return localizedBonusString.ToString ()
            .Replace ("{ADDITIONAL_DAMAGE_REDUCTION_BONUS}", GameContants.NumberToString(reductionBonus))
            .Replace ("{MARK_HEAL_MIN_DAMAGE}", GameContants.NumberToString(minHeal))
            .Replace ("{MARK_HEAL_MAX_DAMAGE}", GameContants.NumberToString(maxHeal))
            .Replace ("{MARK_HEAL_HP}", GameContants.NumberToString(healFromHp));
    }
}
