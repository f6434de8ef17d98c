// Ads stand-in: the ad services are not rebuilt; these only log what they would show.
using UnityEngine;

public static class GoogleAdsHandler
{
	public static void ShowBanner() => Debug.Log("ads: show banner");
	public static void HideBanner() => Debug.Log("ads: hide banner");
}

public static class AdsManager
{
	public static int lobbyInterstitial;

	public static void ShowVideo() => Debug.Log("ads: show video");
	public static void ShowStatic() => Debug.Log("ads: show static interstitial");
}
