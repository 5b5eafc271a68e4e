/*
 * Android Chartboost backend. Init keeps the credentials and starts the native SDK from a
 * coroutine. Interstitials and the more-apps page are shown by subscribing a one-shot handler to
 * the manager's finish event and then calling the native show. That handler ignores "dismiss". On
 * "close" or "click" it unsubscribes itself and reports the outcome through the callback stored by
 * the matching BEGIN call.
 */
using UnityEngine;
using System.Collections;

public class AndroidCB : CommonCB
{
 	private	string		aid = string.Empty;
 	private	string		asig = string.Empty;

	public
	override	void	Init(string appId, string appSignature)
	{
		base.INIT(appId, appSignature);
		aid = appId;
		asig = appSignature;
		
		StartCoroutine(DelayedInit());
	}
	
	/// <summary>
	/// On a low-spec Kindle the native init waits ten seconds. Elsewhere it runs on the coroutine's
	/// first step.
	/// </summary>
	private IEnumerator DelayedInit()
	{	
		if(AndroidUtils.getLowSpecKindle()) {
			yield return new WaitForSeconds(10f);	
		}
		
		Debug.Log("Chartboost Init");	
		ChartboostAndroid.init(aid,asig,true);	
	}
	
	public
	override	bool	ShowInterstitial(string location, System.Action<CB.FinishType> onCompletionAction)
	{
		Debug.Log("Chartboost Show Interstitial " + IsInterstitialCached(location));
		// When nothing is cached for the location, nothing is subscribed and false is returned, so
		// the callback is never invoked.
		if(IsInterstitialCached(location) == true)
		{
			base.SHOW_INTERSTITIAL_BEGIN(location, onCompletionAction);
			
			// Declared null first so the handler below can refer to it; it is assigned before the
			// handler is subscribed.
			System.Action done = null;
			
			System.Action<string, string>	onFinished	= (loc, s) =>
			{
				if(s == "dismiss") return;
				else if(s == "close") { done(); base.SHOW_INTERSTITIAL_END(CB.FinishType.Close); }
				else if(s == "click") { done(); base.SHOW_INTERSTITIAL_END(CB.FinishType.Click); }
			};		
			
			done = () =>
			{
				ChartboostAndroidManager.didFinishInterstitialEvent -= onFinished;
			};				
			
			ChartboostAndroidManager.didFinishInterstitialEvent	+= onFinished;
			
			ChartboostAndroid.showInterstitial(location);
			
			return true;
		}
		return false;
	}
	
    public
    override    void    ShowMoreApps(System.Action<CB.FinishType> onCompletionAction)
    {
		base.SHOW_MORE_APPS_BEGIN(onCompletionAction);
		
		System.Action done = null;
		
		System.Action<string, string>	onFinished	= (loc, s) =>
		{
			if(s == "dismiss") return;
			else if(s == "close") { done(); base.SHOW_MORE_APPS_END(CB.FinishType.Close); }
			else if(s == "click") { done(); base.SHOW_MORE_APPS_END(CB.FinishType.Click); }
		};		
		
		done = () =>
		{
			ChartboostAndroidManager.didFinishMoreAppsEvent -= onFinished;
		};				
		
		ChartboostAndroidManager.didFinishMoreAppsEvent	+= onFinished;
		
		ChartboostAndroid.showMoreApps("None");		
    }
}
