/*
 * Shared Chartboost caching. CacheInterstitial and CacheMoreApps store the callback, subscribe a
 * success handler and a failure handler to ChartboostAndroidManager, then ask the native plugin to
 * cache. Whichever handler fires first removes both and reports through the base END helper.
 * Showing is left to subclasses: here ShowInterstitial returns false and ShowMoreApps does
 * nothing.
 */
using UnityEngine;
using System;
	
public abstract class CommonCB : CBSystem
{	
	public	override	void	Init(string appId, string appSignature)	{}
	
	public	override	void	CacheInterstitial(string location, Action<bool, string> onCompletionAction)
	{
		base.CACHE_INTERSTITIAL_BEGIN(location, onCompletionAction);
		System.Action done = null;
		
		// The handlers do not compare locations; the location reported is the one the event
		// carries.
		System.Action<string>		onCached	= (loc) => { done();  base.CACHE_INTERSTITIAL_END(true, loc); };
		System.Action<string, string>	onFailed	= (loc, error) => { done();  base.CACHE_INTERSTITIAL_END(false, loc); };
		
		done = () =>
		{
			ChartboostAndroidManager.didCacheInterstitialEvent	-= onCached;
			ChartboostAndroidManager.didFailToCacheInterstitialEvent	-= onFailed;
		};
		
		ChartboostAndroidManager.didCacheInterstitialEvent	+= onCached;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent	+= onFailed;
		
		ChartboostAndroid.cacheInterstitial(location);
	}
	
	/// <summary>
	/// Asks the native plugin directly. AndroidCB.ShowInterstitial checks this before showing.
	/// </summary>
	public	override	bool	IsInterstitialCached(string location)	{ return ChartboostAndroid.hasCachedInterstitial(location); }
	public	override	bool	ShowInterstitial(string location, Action<CB.FinishType> onCompletionAction)
	{
		return false;
	}
	
	public	override	void	CacheMoreApps(Action<bool> onCompletionAction)
	{
		base.CACHE_MORE_APPS_BEGIN(onCompletionAction);
		System.Action done = null;
		
		System.Action<string>		onCached	= (loc) => { done();  base.CACHE_MORE_APPS_END(true); };
		System.Action<string, string>	onFailed	= (loc, error) => { done();  base.CACHE_MORE_APPS_END(false); };
		
		done = () =>
		{
			ChartboostAndroidManager.didCacheMoreAppsEvent	-= onCached;
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent	-= onFailed;
		};
		
		ChartboostAndroidManager.didCacheMoreAppsEvent	+= onCached;
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent	+= onFailed;
		
		ChartboostAndroid.cacheMoreApps("None");
	}
	
	public 	override	void	ShowMoreApps(Action<CB.FinishType> onCompletionAction)
	{
		
	}
}
