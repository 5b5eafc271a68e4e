/*
 * Holds configurable cache and show results; it overrides no CBSystem methods.
 */
using UnityEngine;


public class EditorCB : CBSystem
{
	public	bool			cacheInterstitialResult = true;
	public	CB.FinishType	showInterstitialResult;
	public	bool			cacheMoreAppsResult = true;
	public	CB.FinishType	showMoreAppsResult;
}
