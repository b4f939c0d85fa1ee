/*
 * Opens the store, share, community and support addresses through the platform.
 */
using System;
using UnityEngine;

/// <summary>
/// Each method hands one fixed address to Application.OpenURL, leaving the platform to open the
/// store page, a share page, the community pages or a support mail.
/// </summary>
public static class MobileHelper
{
	public const string PackageId = "org.example.idlecastle";
	public const string StoreUrl = "market://details?id=" + PackageId;
	public const string ShareText = "Come and build a party with me! " + StoreUrl;
	public const string ShareUrl = "https://example.org/share?text=";
	public const string FanpageUrl = "https://example.org/community";
	public const string RedditUrl = "https://example.org/forum";
	public const string SupportEmail = "mailto:support@example.org?subject=Support";

	public static void RateGame()
	{
		Application.OpenURL(StoreUrl);
	}

	public static void ShareGame()
	{
		// The share text holds spaces and a colon, so it is escaped before it is joined to the
		// share address.
		Application.OpenURL(ShareUrl + Uri.EscapeDataString(ShareText));
	}

	public static void OpenFanpage()
	{
		Application.OpenURL(FanpageUrl);
	}

	public static void OpenReddit()
	{
		Application.OpenURL(RedditUrl);
	}

	public static void SendEmail()
	{
		Application.OpenURL(SupportEmail);
	}
}
