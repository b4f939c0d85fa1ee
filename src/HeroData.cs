/*
 * Holds one hero's progress as JSON-serialized private fields: level, experience, skill points,
 * rebirth counts and four skill levels. AddExp grants experience with a multiplier and levels up
 * at most once per call. UpgradeSkill spends points on one skill and ExchangeSkill performs a
 * rebirth, and both save at once through GameDataManager.Instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class HeroData
{
    /// <summary>
    /// JsonProperty lets Newtonsoft.Json read and write these private fields.
    /// </summary>
    [JsonProperty]
    int level;

    [JsonProperty]
    int skillPoint;

    [JsonProperty]
    List<HeroSkillData> skillLevels = new List<HeroSkillData>();

    [JsonProperty]
    long currentExp;

    [JsonProperty]
    long rebirthCount;

    [JsonProperty]
    long bonusExpMultiplierCount;

    public HeroData()
    {

    }

    public void FirstInit()
    {
        currentExp = 0;
        rebirthCount = 0;
        skillPoint = 0;

        // One object per slot, so levelling one skill leaves the others as they are.
        for (int i = 0; i != 4; i++)
        {
            HeroSkillData heroSkillData = new HeroSkillData();
            // Each skill starts at level -1, and UpgradeSkill prices the next step at level + 2,
            // so the first upgrade is priced at 1.
            heroSkillData.SetLevel(-1);
            skillLevels.Add(heroSkillData);
        }
    }

    public void SetLevel(int _level)
    {
        level = _level;
    }

    public long GetLevel()
    {
        return level;
    }

    public void SetSkillPoint(int _skillPoint)
    {
        skillPoint = _skillPoint;
    }

    public long GetSkillPoint()
    {
        return skillPoint;
    }

    public void ResetExp()
    {
        currentExp = 0L;
    }

    public bool AddExp(long newExp, float expMultiplierFromStats)
    {
        // The rebirth bonus is kept in percent, hence the /100, and then the stat and constant
        // multipliers are added. For example, 100 exp with a bonus of 50 and 0.1 from stats gives
        // 100 + (long)(100 * (0.6 + EXP_MULTIPLIER_BONUS)).
        float totalExpMultiplier = GetExpMultiplierBonus() / 100f;
        totalExpMultiplier += expMultiplierFromStats;
        totalExpMultiplier += GameContants.Values.EXP_MULTIPLIER_BONUS;

        newExp += (long)(newExp * totalExpMultiplier);

        currentExp += newExp;

        long expForLevelUp = GameContants.GetExpForLevelUp(level);

        // level up
        if (currentExp >= expForLevelUp)
        {
            currentExp = currentExp - expForLevelUp;
            level += 1;
            return true;
        }

        return false;
    }

    public double GetExpPercentage()
    {
        return ((double)currentExp / GameContants.GetExpForLevelUp(level)) * 100.0;
    }

    public float GetExpRatio()
    {
        return (float)currentExp / GameContants.GetExpForLevelUp(level);
    }

    public float GetExpMultiplierBonus()
    {
        return rebirthCount * GameContants.Values.BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS + bonusExpMultiplierCount * GameContants.Values.EXP_MULTIPLIER_PER_REBIRTH_BONUS;
    }

    public void UpgradeSkill(int skillIndex)
    {
        // Points are subtracted without checking the balance, so callers must confirm there are
        // enough first. Index 3 is priced with its own flag.
        int skillPointToSpend = GameContants.GetSkillPointForLevelUpSkill((int)(skillLevels[skillIndex].GetLevel() + 2), skillIndex == 3);
        Debug.Log("skill point to spend: " + skillPointToSpend);
        skillPoint -= skillPointToSpend;
        skillLevels[skillIndex].LevelUp();
        GameDataManager.Instance.Save();
    }

    public int GetSkillLevel(int skillIndex)
    {
        return (int)skillLevels[skillIndex].GetLevel();
    }

    public void ExchangeSkill(int newSkillPoint, int newLevel)
    {
        // The bonus count is looked up from the level before newLevel replaces it, so this line
        // must stay first.
        bonusExpMultiplierCount += GameContants.GetExpMultiplierBonusForRebirthCount(level);

        rebirthCount += 1;
        skillPoint += newSkillPoint;
        level = newLevel;
        currentExp = 0L;

        GameDataManager.Instance.Save();
    }

    public bool IsAllSkillLevelMax()
    {
        // Returns true only when each skill sits at MAX_SKILL_LEVEL - 1, and an empty list also
        // gives true.
        for (int i = 0; i != skillLevels.Count; i++)
        {
            if (skillLevels[i].GetLevel() != GameContants.Values.MAX_SKILL_LEVEL - 1)
            {
                return false;
            }
        }
        return true;
    }

    public long GetRebirthCount()
    {
        return rebirthCount;
    }

}
