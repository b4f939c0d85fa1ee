/// <summary>
/// Bard upgrade that only reports the None hero class and inherits everything else.
/// </summary>
public class BardSecondSkillUpgrade : HeroSkillUpgrade
{
    public override string GetHeroClass()
    {
        return GameContants.HeroClass.None.Value;
    }
}
