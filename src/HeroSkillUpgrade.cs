/*
 * Base component for one hero skill entry on a skill upgrade screen. It reads the skill's saved
 * level, works out the next level, the price and the prerequisite on skill 0, and rebuilds a
 * statted hero that subclasses query to fill their localized before and after texts. The string
 * from GetHeroClass keys every saved-game and data-manager lookup. Equipment stats count only if
 * SetEquipmentStats runs before GetHero.
 */
using UnityEngine;
using I2.Loc;

public class HeroSkillUpgrade : MonoBehaviour 
{
    public Sprite skillIcons;
    public int skillIndex;
    [SerializeField]
    LocalizedString skillName;
    [SerializeField]
    LocalizedString localizedInfo;
    [SerializeField]
    protected LocalizedString localizedBonusString;
    /// <summary>
    /// This is null unless it has been set, and HeroSkillUpgradeList.GetSkillUpgrade resets it to
    /// null every time it hands this component out.
    /// </summary>
    Stats equipmentStats;

    public virtual string GetHeroClass () 
    {
        return string.Empty;
    }

    public virtual string GetSkillName ()
    {
        return skillName.ToString ();
    }

    public virtual string GetSkillDescription ()
    {
        return localizedInfo;
    }

    public virtual string GetSkillBeforeValue ()
    {
        return string.Empty;
    }

    public virtual string GetSkillAfterValue ()
    {
        return string.Empty;
    }

    public void SetEquipmentStats (Stats equipmentStats)
    {
        this.equipmentStats = equipmentStats;
    }

    /// <summary>
    /// Level stats for the saved hero level, then artifact stats, then equipment stats when set,
    /// are summed and written into the object from GetHeroPrefab through currentStats.Set. This
    /// happens again on every call.
    /// </summary>
    public Hero GetHero ()
    {
        int level = GetHeroLevel ();
        Hero hero = GameDataManager.Instance.GetHeroPrefab (GetHeroClass ());
        Stats stats = UnitStatsGenerator.GetStatsForUnit (hero.heroClass, level);
        Stats artifactStats = ArtifactStatsGenerator.GenerateStats ();

        stats.Add (artifactStats);

        if (equipmentStats != null)
            stats.Add (equipmentStats);

        hero.currentStats.Set (stats);

        return hero;
    }

    int GetHeroLevel ()
    {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();

        return savedGame.GetHeroLevel (GetHeroClass ());
    }

    protected HeroData GetHeroData ()
    {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();

        return savedGame.GetHeroData (GetHeroClass ());
    }

    public int GetNextHeroLevel ()
    {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
        int level = savedGame.GetHeroLevel (GetHeroClass ());

        // This gives the next multiple of 10 strictly above the saved level. For example, 23 gives
        // 23 + 10 - 3 = 30, and 30 gives 40.
        return level + 10 - (level % 10);
    }

    public void LevelUp ()
    {
        HeroData heroData = GetHeroData ();
        // This method checks nothing itself. CanLevelUp, IsLevelMax and
        // AreSkillPointsEnoughToLevelUp are separate calls.
        heroData.UpgradeSkill (skillIndex);
    }

    public virtual bool IsLevelMax ()
    {
        return GetCurrentSkillLevel() == GameContants.Values.MAX_SKILL_LEVEL - 1;
    }

    public virtual int GetNextLevelForLevelUp ()
    {
        int nextSkillLevel = GetNextSkillLevel ();

        // For example, a next skill level of 2 gives 2 * 10 - 3 = 17.
        return nextSkillLevel * 10 - 3;
    }

    public int GetCurrentSkillLevel ()
    {
        return GetHeroData ().GetSkillLevel (skillIndex);
    }

    public int GetNextSkillLevel ()
    {
        int currentLevel = GetCurrentSkillLevel ();
        currentLevel++;

        // Levels run from 0 to MAX_SKILL_LEVEL - 1. At the cap, the result equals the current
        // level.
        return Mathf.Clamp (currentLevel, 0, GameContants.Values.MAX_SKILL_LEVEL - 1);
    }

    public int GetSkillPointForLevelUp ()
    {
        // Passes the next skill level as a one-based level (stored level + 2, as in
        // HeroData.UpgradeSkill). Skill index 3 is priced as the armor-class skill.
        int level = GetNextSkillLevel() + 1;
        bool isArmorClassSkill = (skillIndex == 3);

        return GameContants.GetSkillPointForLevelUpSkill (level, isArmorClassSkill);
    }

    public int GetRequireSkillLevelForLevelUp ()
    {
        // The requirement follows skill 0's next level plus one and is capped at the skill level cap.
        int requireLevel = GameDataManager.Instance.GetHeroSkillUpgrade (GetHeroClass ())
            .GetSkillUpgrade (0).GetNextSkillLevel () + 1;

        return Mathf.Clamp (requireLevel, 0, GameContants.Values.MAX_SKILL_LEVEL);
    }

    public string GetRequireSkillName ()
    {
        return GameDataManager.Instance.GetHeroSkillUpgrade (GetHeroClass ())
            .GetSkillUpgrade (0).GetSkillName ();
    }

    public bool CanLevelUp ()
    {
        if (skillIndex == 0)
            return true;

        int firstSkillCurrentLevel = GameDataManager.Instance.GetHeroSkillUpgrade (GetHeroClass ())
            .GetSkillUpgrade (0).GetCurrentSkillLevel ();
        int nextSkillLevel = GetNextSkillLevel ();
            
        // Another skill can only reach a level that skill 0 already has. If skill 0 is at 3 and
        // this skill is at 2 (next 3), the result is true. If this skill is at 3 (next 4), the
        // result is false.
        return firstSkillCurrentLevel >= nextSkillLevel;
    }

    public bool AreSkillPointsEnoughToLevelUp ()
    {
        // The saved skill points are cast to int before they are compared with the price.
        int skillPoint = (int)GameDataManager.Instance.GetNewSavedGame ().GetHeroData (GetHeroClass ()).GetSkillPoint ();

        return skillPoint >= GetSkillPointForLevelUp ();
    }
}
