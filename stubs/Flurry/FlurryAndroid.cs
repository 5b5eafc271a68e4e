// Stand-in for the Flurry Android plugin (FlurryAndroid): analytics and ads, not rebuilt.
// Analytics calls print the event and its parameters on one line. Ads: the stand-in always has
// one, so a fetch is answered with spaceDidReceiveAdEvent and an availability check with
// adAvailableForSpaceEvent, on the next frame; a show prints one line naming the ad and its space;
// a full-screen ad then plays to its end on the next frame (onVideoCompletedEvent, then
// onAdClosedEvent), while a banner stays until removeAd.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Console.WriteLine("[Flurry] session started (ads " + (initializeAds ? "on" : "off") + ")");
	}

	public static void addUserCookie(string key, string value)
	{
	}

	public static void setUserID(string userId)
	{
	}

	public static void setAge(int age)
	{
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Console.WriteLine("[Flurry] event " + eventName + (isTimed ? " (timed)" : string.Empty));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		string text = string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
		Console.WriteLine("[Flurry] event " + eventName + " {" + text + "}" + (isTimed ? " (timed)" : string.Empty));
	}

	public static void endTimedEvent(string eventName)
	{
		Console.WriteLine("[Flurry] timed event ended " + eventName);
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
	{
		UnityEngine.Engine.Later(() => FlurryAndroidManager.Raise(FlurryAndroidManager.Answer.ReceivedAd, adSpace));
	}

	public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement adSize, long timeout)
	{
		UnityEngine.Engine.Later(() => FlurryAndroidManager.Raise(FlurryAndroidManager.Answer.AdAvailable, adSpace));
	}

	public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
	{
		Console.WriteLine("[Flurry] " + adSize + " ad shown in space " + adSpace);

		if (adSize == FlurryAdPlacement.FullScreen)
		{
			UnityEngine.Engine.Later(() =>
			{
				FlurryAndroidManager.Raise(FlurryAndroidManager.Answer.VideoCompleted, adSpace);
				FlurryAndroidManager.Raise(FlurryAndroidManager.Answer.AdClosed, adSpace);
			});
		}
	}

	public static void removeAd(string adSpace)
	{
		Console.WriteLine("[Flurry] ad removed from space " + adSpace);
	}
}
