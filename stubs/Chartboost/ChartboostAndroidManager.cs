// Stand-in for the Chartboost Android plugin (ChartboostAndroidManager): the component that the
// game adds and the events through which the plugin answers. The stand-in ChartboostAndroid raises
// them; the failure events are never raised.
using System;
using UnityEngine;

public class ChartboostAndroidManager : MonoBehaviour
{
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string, string> didFailToCacheInterstitialEvent;
	public static event Action<string, string> didFinishInterstitialEvent;
	public static event Action<string> didCacheMoreAppsEvent;
	public static event Action<string, string> didFailToCacheMoreAppsEvent;
	public static event Action<string, string> didFinishMoreAppsEvent;

	internal static void RaiseDidCacheInterstitial(string location)
	{
		if (didCacheInterstitialEvent != null)
		{
			didCacheInterstitialEvent(location);
		}
	}

	internal static void RaiseDidFinishInterstitial(string location, string reason)
	{
		if (didFinishInterstitialEvent != null)
		{
			didFinishInterstitialEvent(location, reason);
		}
	}

	internal static void RaiseDidCacheMoreApps(string location)
	{
		if (didCacheMoreAppsEvent != null)
		{
			didCacheMoreAppsEvent(location);
		}
	}

	internal static void RaiseDidFinishMoreApps(string location, string reason)
	{
		if (didFinishMoreAppsEvent != null)
		{
			didFinishMoreAppsEvent(location, reason);
		}
	}
}
