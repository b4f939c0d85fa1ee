/*
 * Holds the level caps for four skill slots, indexed 0 to 3 and read through GetMaxSkillLevel.
 * Slot 1 allows 100 and the others 20, and an index outside 0 to 3 throws.
 */
using System.Collections.Generic;

public class HeroSkillConstant
{
    public static readonly long MAX_SKILL_LEVEL_0 = 20;
    public static readonly long MAX_SKILL_LEVEL_1 = 100;
    public static readonly long MAX_SKILL_LEVEL_2 = 20;
    public static readonly long MAX_SKILL_LEVEL_3 = 20;

    public static readonly List<long> MAX_SKILL_LEVELS = new List<long>
    {
        MAX_SKILL_LEVEL_0,
        MAX_SKILL_LEVEL_1,
        MAX_SKILL_LEVEL_2,
        MAX_SKILL_LEVEL_3,
    };

    public static long GetMaxSkillLevel(int skillIndex)
    {
        return MAX_SKILL_LEVELS[skillIndex];
    }
}
