/*
 * Skill slot of each named skill, as passed to HeroData.GetSkillLevel (slot 0 is the first skill).
 */
public static class Skills
{
	public static class Wizard
	{
		public const int Ignite = 0;
		public const int Flame = 1;
		public const int Focus = 2;
		public const int Flare = 3;
	}

	public static class Thief
	{
		public const int Accurate = 1;
		public const int Backstab = 2;
		public const int DarkAccuracy = 3;
	}

	public static class Templar
	{
		public const int SacredGuardian = 0;
		public const int IronWill = 1;
		public const int StrongSpirit = 2;
		public const int Inspire = 3;
	}
}
