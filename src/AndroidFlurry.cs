/*
 * Drives the Flurry Android plugin for analytics and ads. Init opens a session and keeps the key
 * and ad flag, so RestartSession can open another one when focus returns after being lost with
 * logged events. Each ad request registers its own handlers on FlurryAndroidManager events and
 * ignores results for other spaces. On the first matching result it reports through the base END
 * helper and unsubscribes every handler it added. Ad methods return false and do nothing when the
 * base's _ads is Ads.None, and return true once the request is sent.
 */
using System;
using System.Collections.Generic;
using Flurry;
using UnityEngine;

public class AndroidFlurry : FlurrySystem {

	/// <summary>
	/// Counts events logged through the EventParameters overload since the last SubmitEvents; only
	/// that overload increments it.
	/// </summary>
	private int numQueuedEvents = 0;
	
	private string		_key;
	private Flurry.Ads		__ads;
	private bool _sessionActive;
	
	protected override	void	Awake()
	{
		base.Awake();
		
		_sessionActive = false; 
	
	}
	protected override	void	OnDestroy()
	{
		base.OnDestroy();
	}
	
	public
	override	    void	Init(string key, Flurry.Ads ads, bool analytics)
    {
			base.INIT(key, ads, analytics);
			// The second argument turns ads on for the session unless ads is Ads.None.
			FlurryAndroid.onStartSession(key, ads != Flurry.Ads.None, false);
			
	        _key = key;
			__ads = ads;
			
			_sessionActive = true;
			
			var fuid = Toolbox.DeviceID.GetID();
			FlurryAndroid.addUserCookie("supersonicid", fuid);
	}
	
	public
	override	void	SetUserInfo(string id, int? age, string gender)
	{
		base.SET_USER_INFO(id, age, gender);
		
		// A null id or an age without a value is not sent to the plugin; gender reaches only the
		// base.
		if(id != null)
			FlurryAndroid.setUserID(id);
		
		if(age.HasValue == true)
			FlurryAndroid.setAge(age.Value);	
	}
	
	public
	override	void	LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed)
	{
		// With analytics off, the call returns before either the base or the plugin sees it.
		if(_analytics == false)
			return;
			
		base.LOG_EVENT(eventName, parameters, isTimed);	
		
		if(parameters == null)
		{
			FlurryAndroid.logEvent(eventName, isTimed);
		}
		else
		{
			// EventParameters derives from Dictionary<string,string>, so this copies its entries
			// into a plain dictionary for the plugin.
			FlurryAndroid.logEvent(eventName, new Dictionary<string, string>(parameters), isTimed);
		}
        
		numQueuedEvents++;
    }

    public
    override    void    LogEvent(string eventName, Dictionary<string,string> parameters, bool isTimed)
    {
		if(_analytics == false)
			return;
			
		base.LOG_EVENT(eventName, parameters, isTimed);	
		
		if(parameters == null)
		{
			FlurryAndroid.logEvent(eventName, isTimed);
		}
		else
		{
			
			FlurryAndroid.logEvent(eventName, parameters, isTimed);
		}
    }

	public
	override	void	EndTimedEvent(string eventName)
	{
		if(_analytics == false)
			return;
		
		base.END_TIMED_EVENT(eventName);	
		FlurryAndroid.endTimedEvent(eventName);
	}

	/// <summary>
	/// The session flag is cleared only when at least one event was counted. RestartSession
	/// therefore starts a new session only after such a focus loss.
	/// </summary>
	public void SubmitEvents()
	{
		if(numQueuedEvents > 0){
			numQueuedEvents = 0;
			_sessionActive = false;
		}
	}
	
	public void RestartSession()
	{
		if(!_sessionActive){
			FlurryAndroid.onStartSession(_key, __ads != Flurry.Ads.None, false);
			_sessionActive = true;
		}
	}
	
	/// <summary>
	/// Unity calls this on focus changes. Gaining focus restarts a closed session; losing focus
	/// runs SubmitEvents.
	/// </summary>
	private void OnApplicationFocus(bool state)
	{
		if(state){
			RestartSession();
		}else{
			SubmitEvents();
		}
	}

	public
	override	bool	FetchAd(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)
	{
		if(_ads == Ads.None)
			return false;

		base.FETCH_AD_BEGIN(space, type, onCompletionAction);

		System.Action	cleanUp = null;
		System.Action<string> 	onFail	= (s) => { if(s != space) return; base.FETCH_AD_END(false, s); cleanUp(); };
		System.Action<string> 	onSuccess	= (s) => { if(s != space) return; base.FETCH_AD_END(true, s);  cleanUp(); };

		// Combining with the null delegate yields just this lambda. The handlers capture cleanUp
		// by reference, so they see it once it is assigned.
		cleanUp += () =>
		{
				FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= onFail;
				FlurryAndroidManager.spaceDidReceiveAdEvent -= onSuccess;
		};

		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += onFail;
		FlurryAndroidManager.spaceDidReceiveAdEvent += onSuccess;
		
		FlurryAndroid.fetchAdsForSpace(space,Convert(type));
		return true;
	}

	public
	override	bool	CheckAdAvailable(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)
	{
		if(_ads == Ads.None)
			return false;
		
		base.CHECK_AD_AVAILABLE_BEGIN(space, type, onCompletionAction);

		System.Action	cleanUp = null;
		System.Action<string> 	onFail	= (s) => { if(s != space) return; base.CHECK_AD_AVAILABLE_END(false, s);  cleanUp(); };
		System.Action<string> 	onSuccess	= (s) => { if(s != space) return; base.CHECK_AD_AVAILABLE_END(true, s);  cleanUp(); };

		cleanUp += () =>
		{
				FlurryAndroidManager.adNotAvailableForSpaceEvent -= onFail;
				FlurryAndroidManager.adAvailableForSpaceEvent -= onSuccess;
		};

		FlurryAndroidManager.adNotAvailableForSpaceEvent += onFail;
		FlurryAndroidManager.adAvailableForSpaceEvent += onSuccess;
		
		FlurryAndroid.checkIfAdIsAvailable(space, Convert(type), 1000);
		return true;
	}

	public
	override	bool	ShowBannerAd(string space, Flurry.AdType type)
	{
		if(_ads == Ads.None)
			return false;
		
		base.SHOW_BANNER_AD(space, type);
			
		FlurryAndroid.displayAd(space, Convert(type), 1000);
		return true;
	}

	public
	override	bool	ShowFullscreenAd(string space, System.Action<bool, string> onCompletionAction, bool isReward = false)
	{
		if(_ads == Ads.None)
			return false;
		
		base.SHOW_FULLSCREEN_AD_BEGIN(space, onCompletionAction, isReward);
	
		System.Action	cleanUp = null;
		System.Action<string> 	onFail	= (s) => { if(s != space) return; base.SHOW_FULLSCREEN_AD_END(false, s);  cleanUp(); };
		// Success here means the ad was closed. A reward ad then broadcasts the reward-retrieval
		// message to FlurryListener on this object and its children.
		System.Action<string> 	onSuccess	= (s) => { if(s != space) return; base.SHOW_FULLSCREEN_AD_END(true, s); 
			if(isReward == true)
					BroadcastMessage("FlurryListener", FlurryRewards.FlurryRewardsMessage.startRewardRetrieveByMacAddress);
			cleanUp(); 
		};
	
			cleanUp += () =>
			{
		FlurryAndroidManager.onRenderFailedEvent	-= onFail;
				FlurryAndroidManager.onAdClosedEvent	-= onSuccess;
			};
	
		FlurryAndroidManager.onRenderFailedEvent	+= onFail;
		FlurryAndroidManager.onAdClosedEvent	+= onSuccess;
		
		FlurryAndroid.displayAd(space, Convert(Flurry.AdType.Fullscreen), 1000);
		return true;
	}


	public
	override	bool	ShowVideoAd(string space,  System.Action<bool, int, string> onCompletionAction)
	{
		if(_ads == Ads.None)
			return false;
		
		base.SHOW_VIDEO_AD_BEGIN(space, onCompletionAction);

		System.Action	cleanUp = null;
		// Shared by the closures. It stays 0 unless this space's video-completed event arrives
		// before the close. Completed then closed reports (true, 100); closed alone reports (true,
		// 0).
		int				percentage = 0;
		System.Action<string> 	onFail	= (s) => { if(s != space) return; base.SHOW_VIDEO_AD_END(false, 0, s);  cleanUp(); };
		System.Action<string> 	onSuccess	= (s) => { if(s != space) return; base.SHOW_VIDEO_AD_END(true, percentage, s);  cleanUp(); };
		System.Action<string> 	onVideoFinished	= (s) => { if(s != space) return; percentage = 100; };


		cleanUp += () =>
		{
				FlurryAndroidManager.onVideoCompletedEvent	-= onVideoFinished;
				FlurryAndroidManager.onRenderFailedEvent	-= onFail;
				FlurryAndroidManager.onAdClosedEvent	-= onSuccess;
		};
		
		FlurryAndroidManager.onVideoCompletedEvent	+= onVideoFinished;
		FlurryAndroidManager.onRenderFailedEvent	+= onFail;
		FlurryAndroidManager.onAdClosedEvent	+= onSuccess;

		FlurryAndroid.displayAd(space, Convert(Flurry.AdType.Fullscreen), 1000);
		return true;
	}

	public
	override	bool	RemoveAd(string space)
	{
		if(_ads == Ads.None)
			return false;
		
		base.REMOVE_AD(space);
		
		FlurryAndroid.removeAd(space);
		return true;
	}

	private
	FlurryAdPlacement	Convert(AdType type)
	{
		if(type == AdType.Fullscreen)
			return FlurryAdPlacement.FullScreen;

		if(type == AdType.BannerTop)
			return FlurryAdPlacement.BannerTop;

		if(type == AdType.BannerBottom)
			return FlurryAdPlacement.BannerBottom;

		// Any other ad type falls back to BannerBottom.
		return FlurryAdPlacement.BannerBottom;
	}
}
