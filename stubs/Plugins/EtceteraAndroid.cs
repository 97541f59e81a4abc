// Stand-in for Prime31's Etcetera Android plug-in (EtceteraAndroid, EtceteraAndroidManager): keeps the alerts,
// notifications, progress dialog, e-mail composer and web view so the host can show and answer them.
using System;
using System.Collections.Generic;

public class EtceteraAndroid
{
	#region Host-facing state
	public class Alert
	{
		public string Title;
		public string Message;
		public string[] Buttons;
	}

	public class Email
	{
		public string To;
		public string Subject;
		public string Body;
	}

	public static List<Alert> Alerts = new List<Alert>();
	public static Dictionary<int, string> Notifications = new Dictionary<int, string>();
	public static Email LastEmail;
	public static string LastWebViewUrl;
	public static bool ProgressDialogShown;
	static int lastNotificationId;

	public static void Reset()
	{
		Alerts.Clear();
		Notifications.Clear();
		LastEmail = null;
		LastWebViewUrl = null;
		ProgressDialogShown = false;
		lastNotificationId = 0;
	}

	// Closes the top alert and reports the pressed button, as the device does.
	public static void PressAlertButton(string text)
	{
		if (Alerts.Count > 0)
			Alerts.RemoveAt(Alerts.Count - 1);
		EtceteraAndroidManager.RaiseAlertButtonClicked(text);
	}

	// A notification the device delivers to the running game.
	public static void ReceiveNotification(string data)
	{
		EtceteraAndroidManager.RaiseNotificationReceived(data);
	}
	#endregion

	#region Plug-in calls
	/// <summary>
	/// Nothing is shown, unlike the real plug-in's native dialog, and no click event comes until
	/// the host calls PressAlertButton.
	/// </summary>
	public static void showAlert(string title, string message, string positiveButton)
	{
		Alerts.Add(new Alert { Title = title, Message = message, Buttons = new string[] { positiveButton } });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Alerts.Add(new Alert { Title = title, Message = message, Buttons = new string[] { positiveButton, negativeButton } });
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Alerts.Add(new Alert { Title = title, Message = message, Buttons = new string[] { "OK", "Cancel" } });
	}

	public static void showProgressDialog(string title, string message)
	{
		ProgressDialogShown = true;
	}

	public static void hideProgressDialog()
	{
		ProgressDialogShown = false;
	}

	/// <summary>
	/// isHTML is ignored and no composer opens.
	/// </summary>
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		LastEmail = new Email { To = toAddress, Subject = subject, Body = text };
	}

	public static void showWebView(string url)
	{
		LastWebViewUrl = url;
	}

	/// <summary>
	/// The delay, title, ticker text, extra data and request code are ignored, and the notification
	/// is never delivered by itself.
	/// </summary>
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		lastNotificationId++;
		Notifications[lastNotificationId] = subtitle;
		return lastNotificationId;
	}

	public static void cancelNotification(int notificationId)
	{
		Notifications.Remove(notificationId);
	}

	// Launches from a notification are delivered by the host through ReceiveNotification.
	public static void checkForNotifications()
	{
	}
	#endregion
}

public class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action<string> notificationReceivedEvent;

	public static void Reset()
	{
		alertButtonClickedEvent = null;
		notificationReceivedEvent = null;
	}

	internal static void RaiseAlertButtonClicked(string text) { alertButtonClickedEvent?.Invoke(text); }
	internal static void RaiseNotificationReceived(string data) { notificationReceivedEvent?.Invoke(data); }
}
