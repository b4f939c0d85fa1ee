/*
 * Boss artifacts: every boss drops four, and artifact i grants the same stat whichever boss it
 * came from (BossPanel asks for its text by index alone). Each owned artifact adds its stat to
 * every hero; Hero.Init and HeroSkillUpgrade.GetHero add GenerateStats to the hero's stats.
 */
using System.Collections.Generic;

public static class ArtifactStatsGenerator
{
	/// <summary>
	/// The stat of every owned artifact of every boss, summed.
	/// </summary>
	public static Stats GenerateStats()
	{
		Stats stats = Stats.CreateBasedStats();
		foreach (KeyValuePair<string, List<bool>> bossArtifacts in GameDataManager.Instance.GetNewSavedGame().GetAllArtifact())
		{
			for (int i = 0; i != bossArtifacts.Value.Count; i++)
			{
				if (bossArtifacts.Value[i])
				{
					stats.Add(GetArtifactStats(i));
				}
			}
		}
		return stats;
	}

	/// <summary>
	/// The artifact's stat line: green once owned, grey before.
	/// </summary>
	public static string GetArtifactStatsString(int index, bool isOwned)
	{
		string color = isOwned ? "#00FF00" : "#808080";
		return string.Format("<color={0}>{1}</color>", color, GameContants.GetStatString(GetArtifactStats(index)));
	}

	/// <summary>
	/// Artifact 0: +2% critical chance, 1: +10% critical damage, 2: +2% evasion, 3: +2% damage
	/// reduction.
	/// </summary>
	private static Stats GetArtifactStats(int index)
	{
		Stats stats = Stats.CreateBasedStats();
		switch (index)
		{
			case 0:
				stats.criticalChance.Set(2, 2);
				break;
			case 1:
				stats.criticalDamage.Set(10, 10);
				break;
			case 2:
				stats.evasionChance.Set(2, 2);
				break;
			case 3:
				stats.damageReduction.Set(2, 2);
				break;
		}
		return stats;
	}
}
