// Stand-in for Prime31's Facebook Android plug-in (FacebookAndroid, FacebookManager, Prime31.Facebook): a session opens
// only for the account the host or a test sets; the graph request answers from it; the share dialog waits for the host.
using System;
using System.Collections.Generic;
using Prime31;

public class FacebookAndroid
{
	#region Host-facing state
	public class Account
	{
		public string Id;
		public string FirstName;
		public string LastName;
		public string Email;
		public string PictureUrl;
	}

	public static Account HostAccount;
	public static bool ShareDialogShown;
	public static Dictionary<string, object> LastShareDialog;
	internal static bool sessionOpen;

	public static void Reset()
	{
		HostAccount = null;
		sessionOpen = false;
		ShareDialogShown = false;
		LastShareDialog = null;
	}

	// The host answers the open feed dialog with a gesture ("post" or "cancel"); shareDialogSucceededEvent reports it as
	// the device does.
	public static void AnswerShareDialog(string gesture)
	{
		ShareDialogShown = false;
		FacebookManager.RaiseShareDialogSucceeded(new Dictionary<string, object>
		{
			{ "com.facebook.platform.extra.DID_COMPLETE", true },
			{ "com.facebook.platform.extra.COMPLETION_GESTURE", gesture },
			{ "com.facebook.platform.protocol.PROTOCOL_ACTION", "com.facebook.platform.action.reply.FEED_DIALOG" }
		});
	}
	#endregion

	#region Plug-in calls
	/// <summary>
	/// Empty body, while the real call initialises the Facebook SDK.
	/// </summary>
	public static void init(bool frictionlessRequests)
	{
	}

	public static void logout()
	{
		sessionOpen = false;
	}

	/// <summary>
	/// Permissions are ignored, and instead of the real login screen the session opens or the
	/// failure is raised before this call returns.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		if (HostAccount == null)
		{
			FacebookManager.RaiseLoginFailed(new P31Error { message = "login cancelled" });
			return;
		}
		sessionOpen = true;
		FacebookManager.RaiseSessionOpened();
	}

	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		ShareDialogShown = true;
		LastShareDialog = parameters;
	}
	#endregion
}

public class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
	public static event Action<P31Error> shareDialogFailedEvent;

	public static void Reset()
	{
		sessionOpenedEvent = null;
		loginFailedEvent = null;
		shareDialogSucceededEvent = null;
		shareDialogFailedEvent = null;
	}

	internal static void RaiseSessionOpened() { sessionOpenedEvent?.Invoke(); }
	internal static void RaiseLoginFailed(P31Error error) { loginFailedEvent?.Invoke(error); }
	internal static void RaiseShareDialogSucceeded(Dictionary<string, object> result) { shareDialogSucceededEvent?.Invoke(result); }
}

namespace Prime31
{
	public enum HTTPVerb
	{
		GET
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		// Answers "me?fields=..." from the signed-in host account.
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			// Ignores httpMethod and the asked fields, always giving the same six, and refuses
			// paths not starting with "me", while the real call queries the Graph API.
			FacebookAndroid.Account account = FacebookAndroid.HostAccount;
			if (!FacebookAndroid.sessionOpen || account == null || !graphPath.StartsWith("me"))
			{
				completionHandler("no open session", null);
				return;
			}
			Dictionary<string, object> data = new Dictionary<string, object> { { "url", account.PictureUrl } };
			Dictionary<string, object> picture = new Dictionary<string, object> { { "data", data } };
			completionHandler(null, new Dictionary<string, object>
			{
				{ "id", account.Id },
				{ "name", account.FirstName + " " + account.LastName },
				{ "first_name", account.FirstName },
				{ "last_name", account.LastName },
				{ "email", account.Email },
				{ "picture", picture }
			});
		}
	}
}
