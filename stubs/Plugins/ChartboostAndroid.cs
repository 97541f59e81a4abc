// Stand-in for Prime31's Chartboost Android plug-in (ChartboostAndroid, ChartboostAndroidManager): records each call in
// Calls; a cached interstitial is cached at once and stays until shown.
using System;
using System.Collections.Generic;

public class ChartboostAndroid
{
	public static List<string> Calls = new List<string>();
	static List<string> cached = new List<string>();

	public static void Reset()
	{
		Calls.Clear();
		cached.Clear();
	}

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Calls.Add("init " + appId);
	}

	public static void setImpressionsUseActivities(bool impressionsUseActivities)
	{
		Calls.Add("setImpressionsUseActivities " + impressionsUseActivities);
	}

	/// <summary>
	/// Handlers run before this call returns, while the real plug-in downloads the ad and reports
	/// the cache later.
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		Calls.Add("cacheInterstitial " + location);
		if (!cached.Contains(location))
			cached.Add(location);
		ChartboostAndroidManager.RaiseDidCacheInterstitial(location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return cached.Contains(location);
	}

	/// <summary>
	/// Shows nothing and raises no finish event, unlike the real plug-in.
	/// </summary>
	public static void showInterstitial(string location)
	{
		Calls.Add("showInterstitial " + location);
		cached.Remove(location);
	}

	public static void showMoreApps(string location)
	{
		Calls.Add("showMoreApps " + location);
	}
}

public class ChartboostAndroidManager
{
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action<string, string> didFinishInterstitialEvent;
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFailToCacheMoreAppsEvent;
	public static event Action<string, string> didFinishMoreAppsEvent;
	public static event Action<string> didCacheMoreAppsEvent;

	public static void Reset()
	{
		didFailToCacheInterstitialEvent = null;
		didFinishInterstitialEvent = null;
		didCacheInterstitialEvent = null;
		didFailToCacheMoreAppsEvent = null;
		didFinishMoreAppsEvent = null;
		didCacheMoreAppsEvent = null;
	}

	internal static void RaiseDidCacheInterstitial(string location) { didCacheInterstitialEvent?.Invoke(location); }
}
