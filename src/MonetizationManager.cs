// Skeleton: behaviour pending (issue 7).
using Heyzap;
using UnityEngine;

public class MonetizationManager : MonoBehaviour
{
	[HideInInspector]
	public static MonetizationManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ShowAdmobBanner()
	{
	}

	public void HideAdmobBanner()
	{
	}

	public void ShowInterstitial()
	{
	}

	public bool IsRewardVideoAvailable()
	{
		return false;
	}

	public void ShowRewardVideo(HZIncentivizedAd.AdDisplayListener listener)
	{
	}

	public void IncreasePlayCount()
	{
	}

	public void ResetPlayCount()
	{
	}

	public void IncreaseTotalPlayTime(double time)
	{
	}

	public double GetTotalMinAfterShowAd()
	{
		return 0;
	}
}
