/*
 * Backend used when the platform config is disabled. Every call does nothing, and
 * IsInterstitialCached and ShowInterstitial return false, so no callback is ever invoked.
 */
using UnityEngine;
using System;


public class DummyCB : CBSystem
{
	public	override	void	Init(string appId, string appSignature)	{}

	public	override	void	CacheInterstitial(string location, Action<bool, string> onCompletionAction)	{}
	public	override	bool	IsInterstitialCached(string location)	{ return false; }
	public	override	bool	ShowInterstitial(string location, Action<CB.FinishType> onCompletionAction)	{ return false; }

	public	override	void	CacheMoreApps(Action<bool> onCompletionAction)	{}
	public	override	void	ShowMoreApps(Action<CB.FinishType> onCompletionAction)	{}
}
