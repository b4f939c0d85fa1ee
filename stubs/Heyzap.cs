// Stand-in for the Heyzap ads SDK (Heyzap): the incentivized (reward) video is always available and every show
// reports that it was watched to the end.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		/// <summary>Receives the ad's state changes, e.g. "incentivized_result_complete", with the ad tag.</summary>
		public delegate void AdDisplayListener(string state, string tag);

		public const string DefaultTag = "default";
		static AdDisplayListener displayListener;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			displayListener = listener;
		}

		/// <summary>Loads a video; here it is ready at once.</summary>
		public static void Fetch()
		{
			Debug.Log("Heyzap: incentivized video fetched");
		}

		public static bool IsAvailable() => true;

		/// <summary>Plays the video at once and reports it was watched to the end.</summary>
		public static void Show()
		{
			Debug.Log("Heyzap: incentivized video shown and watched to the end");
			displayListener?.Invoke("incentivized_result_complete", DefaultTag);
		}
	}
}
