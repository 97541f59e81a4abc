// Stand-in for Prime31's Twitter Android plug-in (TwitterAndroid, TwitterManager): the login dialog signs in only when
// the host has set an account (HostLoggedIn); posted statuses are kept and reported as finished requests.
using System;
using System.Collections.Generic;

public class TwitterAndroid
{
	#region Host-facing state
	public static bool HostLoggedIn;
	public static List<string> Posts = new List<string>();
	static bool loggedIn;

	public static void Reset()
	{
		HostLoggedIn = false;
		Posts.Clear();
		loggedIn = false;
	}
	#endregion

	#region Plug-in calls
	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		loggedIn = HostLoggedIn;
	}

	public static void postStatusUpdate(string status)
	{
		Posts.Add(status);
		TwitterManager.RaiseRequestDidFinish(new Dictionary<string, object> { { "text", status } });
	}
	#endregion
}

public class TwitterManager
{
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;

	public static void Reset()
	{
		requestDidFinishEvent = null;
		requestDidFailEvent = null;
	}

	internal static void RaiseRequestDidFinish(object result) { requestDidFinishEvent?.Invoke(result); }
}
