/*
 * Analytics events. Each one is written to the log as a single line: "Analytics <event>" followed
 * by its name=value pairs.
 */
using System.Text;
using UnityEngine;

public static class AnalyticHelper
{
	/// <summary>
	/// Builds the whole line in one StringBuilder and logs it once, so each event stays on a single
	/// log line. Arguments are read as name, value, name, value; Track("x", "a", 1, "b") logs
	/// "Analytics x a=1".
	/// </summary>
	private static void Track(string eventName, params object[] nameValuePairs)
	{
		StringBuilder line = new StringBuilder("Analytics ").Append(eventName);
		// The i + 1 bound skips a trailing name with no value instead of reading past the array
		// end.
		for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
		{
			// Values go through StringBuilder.Append(object), which uses ToString, so a bool
			// appears as True or False and a null value leaves "name=" with nothing after it.
			line.Append(' ').Append(nameValuePairs[i]).Append('=').Append(nameValuePairs[i + 1]);
		}
		Debug.Log(line.ToString());
	}

	public static void TrackChooseHero(string heroClass)
	{
		Track("choose_hero", "heroClass", heroClass);
	}

	public static void TrackUnlockHero(string heroClass, bool byPurchase)
	{
		Track("unlock_hero", "heroClass", heroClass, "byPurchase", byPurchase);
	}

	public static void TrackUpgradeHero(string heroClass, int level)
	{
		Track("upgrade_hero", "heroClass", heroClass, "level", level);
	}

	public static void TrackUpgradeParty(string upgradeType, int level)
	{
		// The upgrade type is logged under the shorter name "type".
		Track("upgrade_party", "type", upgradeType, "level", level);
	}

	public static void TrackUpgradePartyIAP(string productId)
	{
		Track("upgrade_party_iap", "productId", productId);
	}

	public static void TrackDieAtFloor(int floor, int universe)
	{
		Track("die_at_floor", "floor", floor, "universe", universe);
	}

	public static void TrackProceedToNextUniverse(int universe, int floor)
	{
		// Logs floor before universe, the same order as die_at_floor, whatever order the
		// parameters come in.
		Track("proceed_to_next_universe", "floor", floor, "universe", universe);
	}

	public static void TrackTotalPlayTime(double playTime)
	{
		Track("total_play_time", "time", playTime);
	}

	public static void TrackShowOfflineGold(long gold, long minutes, bool doubled)
	{
		// Example: 500 gold over 30 minutes, doubled, logs "Analytics show_offline_gold gold=500
		// minutes=30 doubled=True".
		Track("show_offline_gold", "gold", gold, "minutes", minutes, "doubled", doubled);
	}

	public static void TrackPurchaseTinyGem()
	{
		// With no pairs the line is just "Analytics purchase_tiny_gem"; the other gem packs log
		// only their event names too.
		Track("purchase_tiny_gem");
	}

	public static void TrackPurchaseSmallGem()
	{
		Track("purchase_small_gem");
	}

	public static void TrackPurchaseMediumGem()
	{
		Track("purchase_medium_gem");
	}

	public static void TrackPurchaseLargeGem()
	{
		Track("purchase_large_gem");
	}

	public static void TrackPurchaseMysteriousChest(string equipmentKey, int rank, bool usingGold)
	{
		Track("purchase_mysterious_chest", "key", equipmentKey, "rank", rank, "usingGold", usingGold);
	}

	public static void TrackPurchaseLegendaryChest(string equipmentKey, int rank)
	{
		Track("purchase_legendary_chest", "key", equipmentKey, "rank", rank);
	}

	public static void TrackRandomNewStatsForLegendaryWeapon(string equipmentKey, int rank)
	{
		// The event name leaves out "for", unlike the method name.
		Track("random_new_stats_legendary_weapon", "key", equipmentKey, "rank", rank);
	}

	public static void TrackWatchFreeGemVideo()
	{
		Track("watch_free_gem_video");
	}

	public static void TrackWatchFreeBuff(int maxReachedFloor)
	{
		Track("watch_free_buff", "maxReachedFloor", maxReachedFloor);
	}

	public static void TrackShowRateFromInterval()
	{
		Track("show_rate_from_interval");
	}

	public static void TrackClickRateFromInterval()
	{
		Track("click_rate_from_interval");
	}

	public static void TrackClickDontShowRateAgainFromInterval()
	{
		Track("click_dont_show_rate_again_from_interval");
	}

	public static void TrackClickShareFromSetting()
	{
		Track("click_share_from_setting");
	}
}
