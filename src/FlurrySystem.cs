/*
 * A base component for Flurry integrations. Its public virtual methods are defaults that do
 * nothing, and the ad methods return false; subclasses override them. Subclasses use the protected
 * uppercase helpers for shared state. INIT records the ads setting and the analytics flag. Each
 * BEGIN helper stores a completion callback in one slot per kind of operation, and the matching
 * END helper later invokes it with the result, so a callback runs only after BEGIN has come before
 * END.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MonoBehavour derived class that serves as the base class for Flurry System
/// every Flurry method should be virtual for overriding.
/// this class provides template functionality to manage the state of ongoing operations
/// for each pair of Begin calls to End calls.
/// </summary>
public abstract class FlurrySystem : MonoBehaviour
{
	/// <summary>
	/// There is one slot per kind of operation. A second BEGIN before its END replaces the earlier
	/// callback, and that earlier callback is then never called.
	/// </summary>
	private System.Action<bool, string> _fetchAction;
	private System.Action<bool, string> _checkAction;
	private System.Action<bool, string> _showAction;
	private System.Action<bool, int, string> _videoAction;
	
	protected Flurry.Ads		_ads;
	/// <summary>
	/// Stays true until INIT sets it.
	/// </summary>
	protected bool			_analytics = true;
	
	protected FlurrySystem()
	{
		
	}
	
	/*==== UNITY CALLBACK METHODS =============================================================*/
	
	protected virtual void Awake(){}
	
	protected virtual void OnDestroy(){}
	
	/*==== CONTROL METHODS=====================================================================*/

	public virtual void Init(string key, Flurry.Ads ads, bool analytics){}
	
	public virtual void SetUserInfo(string id, int? age, string gender){}
	
	public virtual void LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed){}
	
	public virtual void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed){}
	
	public virtual void EndTimedEvent(string eventName){}
	
	/// <summary>
	/// The base ad methods start nothing, never call the callback and always return false.
	/// </summary>
	public virtual bool FetchAd(string space, Flurry.AdType type, System.Action<bool, string> onCompletionAction){ return false; }
	
	public virtual bool CheckAdAvailable(string space, Flurry.AdType type, System.Action<bool, string> onCompletionAction){ return false; }
	
	public virtual bool ShowBannerAd(string space, Flurry.AdType type){ return false; }
	
	public virtual bool ShowFullscreenAd(string space, System.Action<bool, string> onCompletionAction, bool isReward = false){ return false; }
	
	public virtual bool ShowVideoAd(string space, System.Action<bool, int, string> onCompletionAction){ return false; }
	
	public virtual bool RemoveAd(string space){ return false; }
	
	/*==== IMPLEMENTATION =====================================================================*/
	
	protected void INIT(string key, Flurry.Ads ads, bool analytics)
	{
		_ads		= ads;
		_analytics	= analytics;
	}
	
	protected void SET_USER_INFO(string id, int? age, string gender)
	{
		
	}
	
	protected void LOG_EVENT(string eventName, Flurry.EventParameters parameters, bool isTimed)
	{
		
	}

	protected void LOG_EVENT(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		
	}
	
	protected void END_TIMED_EVENT(string eventName)
	{
		
	}
	
	protected void FETCH_AD_BEGIN(string space, Flurry.AdType type, System.Action<bool, string> action)
	{
		_fetchAction = action;
	}
	
	protected void FETCH_AD_END(bool success, string s)
	{
		// The callback is not cleared, so a later END calls it again. An END with no prior BEGIN,
		// or after a BEGIN given null, does nothing.
		if(_fetchAction != null) _fetchAction(success, s);
	}
	
	protected void CHECK_AD_AVAILABLE_BEGIN(string space, Flurry.AdType type, System.Action<bool, string> action)
	{
		_checkAction = action;
	}
	
	protected void CHECK_AD_AVAILABLE_END(bool success, string s)
	{
		if(_checkAction != null) _checkAction(success, s);
	}
	
	protected void SHOW_BANNER_AD(string space, Flurry.AdType type)
	{
		
	}
	
	protected void SHOW_FULLSCREEN_AD_BEGIN(string space, System.Action<bool, string> action, bool isReward)
	{
		_showAction = action;
	}
	
	protected void SHOW_FULLSCREEN_AD_END(bool success, string s)
	{
		if(_showAction != null) _showAction(success, s);
	}
	
	protected void SHOW_VIDEO_AD_BEGIN(string space, System.Action<bool, int, string> action)
	{
		_videoAction = action;
	}
	
	protected void SHOW_VIDEO_AD_END(bool success, int percentage, string s)
	{
		if(_videoAction != null) _videoAction(success, percentage, s);
	}
	
	protected void REMOVE_AD(string space)
	{
		
	}
}
