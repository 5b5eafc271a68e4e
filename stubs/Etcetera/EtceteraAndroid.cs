// Stand-in for the Prime31 Etcetera Android plugin (EtceteraAndroid): local notifications and the
// review prompt, not rebuilt. scheduleNotification prints the notification and when it is due and
// returns its id (1, 2, ...); cancelNotification removes it. The review prompt prints its title
// and message; the button the run chooses (environment variable ETCETERA_ALERT_BUTTON, read when
// the prompt shows, e.g. "OK!" or "Cancel"; unset means none) is pressed on the next frame and
// raises EtceteraAndroidManager.alertButtonClickedEvent.
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	static int s_LastNotificationId;
	static readonly Dictionary<int, string> s_Notifications = new Dictionary<int, string>();
	static int s_ReviewLaunches;
	static DateTime s_FirstReviewLaunch;
	static DateTime? s_LastReviewPrompt;

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		int id = ++s_LastNotificationId;
		s_Notifications[id] = title;
		Console.WriteLine("[Etcetera] notification #" + id + " \"" + title + "\": " + subtitle + " (due in " + secondsFromNow + " s, at " + DateTime.Now.AddSeconds(secondsFromNow).ToString("yyyy-MM-dd HH:mm:ss") + ")");
		return id;
	}

	public static void cancelNotification(int notificationId)
	{
		if (s_Notifications.Remove(notificationId))
		{
			Console.WriteLine("[Etcetera] notification #" + notificationId + " cancelled");
		}
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine("[Etcetera] review prompt \"" + title + "\": " + message);

		string button = Environment.GetEnvironmentVariable("ETCETERA_ALERT_BUTTON");
		if (!string.IsNullOrEmpty(button))
		{
			UnityEngine.Engine.Later(() => EtceteraAndroidManager.RaiseAlertButtonClicked(button));
		}
	}

	/// <summary>
	/// Each call counts as one launch of the app; the prompt shows once the launches and hours are
	/// reached, and again only after hoursBetweenPrompts.
	/// </summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		DateTime now = DateTime.UtcNow;
		if (s_ReviewLaunches++ == 0)
		{
			s_FirstReviewLaunch = now;
		}

		bool due = s_ReviewLaunches >= launchesUntilPrompt && (now - s_FirstReviewLaunch).TotalHours >= hoursUntilFirstPrompt;
		if (due && (s_LastReviewPrompt == null || (now - s_LastReviewPrompt.Value).TotalHours >= hoursBetweenPrompts))
		{
			s_LastReviewPrompt = now;
			askForReviewNow(title, message, isAmazonAppStore);
		}
	}
}
