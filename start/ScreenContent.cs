// Content of the screens that the code indexes into (jobs.md 1.5): slots, rows and lists a scene would hold.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Steps of each tutorial conversation (GameContants' tutorial order) and the I2 term they use.</summary>
	static readonly (string, int)[] Tutorials = {
		("MERCHANT_MEETS_KNIGHT", 27), ("FIRST_FIGHT", 3), ("UPGRADE_HERO", 13),
		("COLLECT_MIN_GOLD_FOR_UNLOCK_PARTY_UPGRADE", 2), ("INTRODUCE_PARTY_UPGRADE", 2), ("UNLOCK_HERO", 2)
	};

	/// <summary>The steps that wait for the player's action, by tutorial and step.</summary>
	static readonly Dictionary<(string, int), string> TutorialTags = new Dictionary<(string, int), string>();

	static void BuildScreenContent(GameManager manager)
	{
	}
}
