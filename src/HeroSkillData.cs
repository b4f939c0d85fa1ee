/*
 * Stores one skill's level, serialized to JSON, plus a maxLevel that has no JsonProperty and so is
 * not saved. LevelUp adds one and caps the level at GameContants.Values.MAX_SKILL_LEVEL.
 */
using Newtonsoft.Json;
using UnityEngine;

public class HeroSkillData
{
    [JsonProperty]
    long level;

    long maxLevel;

    public HeroSkillData()
    {

    }

    public void SetLevel(int _level)
    {
        level = _level;
    }

    public void LevelUp()
    {
        level += 1;

        if (level >= GameContants.Values.MAX_SKILL_LEVEL)
        {
            level = GameContants.Values.MAX_SKILL_LEVEL;
        }
    }

    public long GetLevel()
    {
        return level;
    }

    public void SetMaxLevel(int _maxLevel)
    {
        maxLevel = _maxLevel;
    }

    public long GetMaxLevel()
    {
        return maxLevel;
    }

}
