/*
 * Base for Chartboost backends. Its virtual defaults do nothing, report nothing cached and show
 * nothing. Subclasses call a BEGIN helper to store the caller's callback for one kind of
 * operation. When the SDK answers, they call the matching END helper, which invokes the stored
 * callback if there is one.
 */
using System;
using UnityEngine;


public abstract class CBSystem : MonoBehaviour
{
	/// <summary>
	/// One slot per kind of operation. A second BEGIN of the same kind replaces the earlier
	/// callback. END leaves the slot set, so a later END of that kind calls the same callback
	/// again.
	/// </summary>
	private	 Action<bool, string>	_cacheInterstitialAction;
	private	 Action<CB.FinishType>	_showInterstitialAction;
	private	 Action<bool>			_cacheMoreAppsAction;
	private	 Action<CB.FinishType>	_showMoreAppsAction;
	
	protected virtual	void	Awake()		{}
	protected virtual	void	OnDestroy()	{}

	public virtual	void	Init(string appId, string appSignature) {}
	
	public virtual	void	CacheInterstitial(string location, Action<bool,string> onCompletionAction) {}
	public virtual	bool	IsInterstitialCached(string location)	{ return false; }
	public virtual	bool	ShowInterstitial(string location, Action<CB.FinishType> onCompletionAction)		{ return false; }
	
	public virtual	void	CacheMoreApps(Action<bool> onCompletionAction) {}
	public virtual	void	ShowMoreApps(Action<CB.FinishType> onCompletionAction) {}

	protected void INIT(string appId, string appSignature)
	{
		
	}

	protected void CACHE_INTERSTITIAL_BEGIN(string location, Action<bool, string> action)
	{
		_cacheInterstitialAction = action;
	}

	protected void CACHE_INTERSTITIAL_END(bool success, string location)
	{
		if(_cacheInterstitialAction != null)
			_cacheInterstitialAction(success, location);
	}

	protected void SHOW_INTERSTITIAL_BEGIN(string location, Action<CB.FinishType> action)
	{
		_showInterstitialAction = action;
	}

	protected void SHOW_INTERSTITIAL_END(CB.FinishType finishType)
	{
		if(_showInterstitialAction != null)
			_showInterstitialAction(finishType);
	}

	protected void CACHE_MORE_APPS_BEGIN(Action<bool> action)
	{
		_cacheMoreAppsAction = action;
	}

	protected void CACHE_MORE_APPS_END(bool success)
	{
		if(_cacheMoreAppsAction != null)
			_cacheMoreAppsAction(success);
	}

	protected void SHOW_MORE_APPS_BEGIN(Action<CB.FinishType> action)
	{
		_showMoreAppsAction = action;
	}

	protected void SHOW_MORE_APPS_END(CB.FinishType finishType)
	{
		if(_showMoreAppsAction != null)
			_showMoreAppsAction(finishType);
	}

}
