/*
 * The four skill slots of a hero; the value is the slot index used by HeroData.GetSkillLevel.
 */
public class Skill
{
	public enum SkillSlot
	{
		FIRST_SKILL = 0,
		SECOND_SKILL,
		THIRD_SKILL,
		FORTH_SKILL
	}
}
