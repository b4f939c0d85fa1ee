/// <summary>
/// Bard upgrade that reports the None hero class and passes both value texts straight through to
/// the base HeroSkillUpgrade versions.
/// </summary>
public class BardFirstSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.None.Value;
    }

    public override string GetSkillBeforeValue()
    {
        return base.GetSkillBeforeValue();
    }

    public override string GetSkillAfterValue()
    {
        return base.GetSkillAfterValue();
    }
}
