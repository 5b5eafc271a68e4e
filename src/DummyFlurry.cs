/*
 * Flurry backend whose members all do nothing. Every ad method returns false, the same result
 * AndroidFlurry gives when ads are off, so callers treat ads as unavailable and never receive a
 * completion callback. Analytics calls are dropped without reaching FlurrySystem's base helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Flurry;


public class DummyFlurry : FlurrySystem
{
	public override	void	Init(string key, Flurry.Ads ads, bool analytics)	{}

	public override	void	SetUserInfo(string id, int? age, string gender)	{}

	public override	void	LogEvent(string eventName, Flurry.EventParameters parameters, bool isTimed)	{}
	public override	void	LogEvent(string eventName, Dictionary<string,string> parameters, bool isTimed)	{}

	public override	void	EndTimedEvent(string eventName)	{}

	public override	bool	FetchAd(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)	{ return false; }

	public override	bool	CheckAdAvailable(string space, Flurry.AdType type, Action<bool, string> onCompletionAction)	{ return false; }

	public override	bool	ShowBannerAd(string space, Flurry.AdType type)	{ return false; }

	public override	bool	ShowFullscreenAd(string space, System.Action<bool, string> onCompletionAction, bool isReward = false)	{ return false; }

	public override	bool	ShowVideoAd(string space, System.Action<bool, int, string> onCompletionAction)	{ return false; }

	public override	bool	RemoveAd(string space)	{ return false; }
}
