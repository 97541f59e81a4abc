// Stand-in for Prime31's AdMob Android plug-in (AdMobAndroid, AdMobAndroidManager): records each call in Calls; a
// requested interstitial is received at once and stays ready until displayed.
using System;
using System.Collections.Generic;

public class AdMobAndroid
{
	public static List<string> Calls = new List<string>();
	static bool interstitialReady;

	public static void Reset()
	{
		Calls.Clear();
		interstitialReady = false;
	}

	/// <summary>
	/// Handlers run before this call returns, while the real plug-in loads the ad over the network
	/// and reports it later.
	/// </summary>
	public static void requestInterstital(string interstitialUnitId)
	{
		Calls.Add("requestInterstital " + interstitialUnitId);
		interstitialReady = true;
		AdMobAndroidManager.RaiseInterstitialReceivedAd();
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	/// <summary>
	/// Nothing is shown, and no presenting or dismissing event follows.
	/// </summary>
	public static void displayInterstital()
	{
		Calls.Add("displayInterstital");
		interstitialReady = false;
	}

	public static void hideBanner(bool shouldHide)
	{
		Calls.Add("hideBanner " + shouldHide);
	}
}

public class AdMobAndroidManager
{
	public static event Action dismissingScreenEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action leavingApplicationEvent;
	public static event Action presentingScreenEvent;
	public static event Action receivedAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;

	public static void Reset()
	{
		dismissingScreenEvent = null;
		failedToReceiveAdEvent = null;
		leavingApplicationEvent = null;
		presentingScreenEvent = null;
		receivedAdEvent = null;
		interstitialDismissingScreenEvent = null;
		interstitialFailedToReceiveAdEvent = null;
		interstitialLeavingApplicationEvent = null;
		interstitialPresentingScreenEvent = null;
		interstitialReceivedAdEvent = null;
	}

	internal static void RaiseInterstitialReceivedAd() { interstitialReceivedAdEvent?.Invoke(); }
}
