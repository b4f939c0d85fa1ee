/*
 * Ads: the AdMob banner and interstitial (shown only while NewSavedGame.IsAdsEnabled) and the Heyzap reward video,
 * which is offered whatever the ads flag says since the player asks for it. Interstitials are paced: one follows a
 * game over once enough plays were counted or GameContants.Values.MAX_MIN_SHOW_AD minutes were played since the
 * last one. The counters live for the session only. The ad network is not rebuilt here: a banner or interstitial is
 * a state and a log line.
 */
using System;
using Heyzap;
using UnityEngine;

public class MonetizationManager : MonoBehaviour
{
	[HideInInspector]
	public static MonetizationManager Instance;

	/// <summary>Plays (game overs and boss fights) that bring the next interstitial.</summary>
	public int playCountToShowInterstitial = 3;

	private bool isBannerShown;
	private int playCount;
	/// <summary>Seconds played since the last interstitial.</summary>
	private double totalPlayTimeAfterShowAd;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(transform.root.gameObject);
	}

	void Start()
	{
		HZIncentivizedAd.Fetch();
	}

	private bool IsAdsEnabled()
	{
		return GameDataManager.Instance != null && GameDataManager.Instance.GetNewSavedGame() != null
			&& GameDataManager.Instance.GetNewSavedGame().IsAdsEnabled();
	}

	public void ShowAdmobBanner()
	{
		if (isBannerShown || !IsAdsEnabled())
		{
			return;
		}
		isBannerShown = true;
		Debug.Log("Admob: banner shown");
	}

	public void HideAdmobBanner()
	{
		if (!isBannerShown)
		{
			return;
		}
		isBannerShown = false;
		Debug.Log("Admob: banner hidden");
	}

	/// <summary>
	/// Shows an interstitial when the play count or the play time since the last one is reached, then starts
	/// counting again.
	/// </summary>
	public void ShowInterstitial()
	{
		if (!IsAdsEnabled())
		{
			return;
		}
		if (playCount < playCountToShowInterstitial && GetTotalMinAfterShowAd() < GameContants.Values.MAX_MIN_SHOW_AD)
		{
			return;
		}
		Debug.Log("Admob: interstitial shown after " + playCount + " plays and " + GetTotalMinAfterShowAd() + " min");
		ResetPlayCount();
		totalPlayTimeAfterShowAd = 0;
	}

	public bool IsRewardVideoAvailable()
	{
		return HZIncentivizedAd.IsAvailable();
	}

	/// <summary>
	/// Plays the reward video; the listener gets its states ("incentivized_result_complete" or
	/// "incentivized_result_incomplete" at the end). The next video is fetched afterwards.
	/// </summary>
	public void ShowRewardVideo(HZIncentivizedAd.AdDisplayListener listener)
	{
		if (!IsRewardVideoAvailable())
		{
			Debug.Log("Heyzap: no reward video available");
			HZIncentivizedAd.Fetch();
			return;
		}
		HZIncentivizedAd.SetDisplayListener(listener);
		HZIncentivizedAd.Show();
		HZIncentivizedAd.Fetch();
	}

	public void IncreasePlayCount()
	{
		playCount++;
	}

	public void ResetPlayCount()
	{
		playCount = 0;
	}

	/// <param name="time">Seconds played in the run that just ended.</param>
	public void IncreaseTotalPlayTime(double time)
	{
		totalPlayTimeAfterShowAd += time;
	}

	/// <summary>Whole minutes played since the last interstitial.</summary>
	public double GetTotalMinAfterShowAd()
	{
		return Math.Floor(totalPlayTimeAfterShowAd / 60);
	}
}
