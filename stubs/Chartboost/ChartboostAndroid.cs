// Stand-in for the Chartboost Android plugin (ChartboostAndroid): an ad service, not rebuilt. A
// cache request is answered with its success event on the next frame and the ad counts as cached
// until it is shown; a show prints one line naming the ad and its location, and on the next frame
// raises its finish event with "close".
using System;
using System.Collections.Generic;

public static class ChartboostAndroid
{
	static readonly HashSet<string> s_CachedInterstitials = new HashSet<string>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
	}

	public static void cacheInterstitial(string location)
	{
		UnityEngine.Engine.Later(() =>
		{
			s_CachedInterstitials.Add(location);
			ChartboostAndroidManager.RaiseDidCacheInterstitial(location);
		});
	}

	public static bool hasCachedInterstitial(string location)
	{
		return s_CachedInterstitials.Contains(location);
	}

	public static void showInterstitial(string location)
	{
		s_CachedInterstitials.Remove(location);
		Console.WriteLine("[Chartboost] interstitial shown at location " + location);
		UnityEngine.Engine.Later(() => ChartboostAndroidManager.RaiseDidFinishInterstitial(location, "close"));
	}

	public static void cacheMoreApps(string location)
	{
		UnityEngine.Engine.Later(() => ChartboostAndroidManager.RaiseDidCacheMoreApps(location));
	}

	public static void showMoreApps(string location)
	{
		Console.WriteLine("[Chartboost] more apps page shown at location " + location);
		UnityEngine.Engine.Later(() => ChartboostAndroidManager.RaiseDidFinishMoreApps(location, "close"));
	}
}
