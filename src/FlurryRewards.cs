/*
 * Claims this device's unclaimed rewards from a server through a chain of web requests.
 * checkForUnclaimedRewards broadcasts a message that FlurryListener turns into a request to
 * retrieveURL. The reply's list replaces rewardsToBeProcessed, and if the list is not empty,
 * processRewards claims its first entry at awardURL. Each confirmed claim removes that entry,
 * raises onRewardGiven while numRewards holds its quantity, and broadcasts processRewards again.
 * Entries are therefore claimed one at a time until the list is empty or a request fails. Every
 * request sets the static _requestHandler before PostToURLNoEncryption starts it as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Retrieves unclaimed rewards for this device from the rewards server
/// and awards them one at a time.
/// </summary>
public class FlurryRewards : MonoBehaviour
{
	/// <summary>
	/// FlurryListener acts only on the three middle values; None and GenericError do nothing.
	/// </summary>
	public enum FlurryRewardsMessage
	{
		None,
		startRewardRetrieveByMacAddress,
		getRewardsForNextMacAddress,
		processRewards,
		GenericError
	}

	public string retrieveURL;
	public string awardURL;
	
	public static rewardsRequestHandler _requestHandler;
	/// <summary>
	/// Holds the claimed quantity only while onRewardGiven runs and is set back to zero right
	/// after.
	/// </summary>
	public static int numRewards;
	
	private static FlurryRewards m_component = null;
	
	/// <summary>
	/// Each entry is read as a Dictionary&lt;string, object&gt; with fguid and rewardquantity keys,
	/// and index 0 is always the entry being claimed.
	/// </summary>
	public static List<object> rewardsToBeProcessed = new List<object>();
	
	/// <summary>
	/// Starts with an empty handler, so raising it needs no null check.
	/// </summary>
	public static event System.Action onRewardGiven = () => {};
	
	public FlurryRewards()
	{
		
	}
	
	public static FlurryRewards comp
	{
		get
		{
			return m_component;
		}
	}
	
	void Start()
	{
		// comp stays null until this component's Start has run.
		m_component = this;
	}
	
	/// <summary>
	/// Reached only through BroadcastMessage, so every component on this object or its children
	/// with a FlurryListener method gets the same message.
	/// </summary>
	void FlurryListener(FlurryRewardsMessage mess)
	{
		switch(mess)
		{
		case FlurryRewardsMessage.startRewardRetrieveByMacAddress:
			PostGetRewards();
			break;
		case FlurryRewardsMessage.getRewardsForNextMacAddress:
			PostGetRewardsByNextMacAddress();
			break;
		case FlurryRewardsMessage.processRewards:
			processRewards();
			break;
		}
	}
	
	public void processRewards()
	{
		numRewards = 0;
		// Only the first entry is claimed here, and the next follows after the server confirms
		// this one. If the award request fails, the chain stops and the entry stays first.
		if(rewardsToBeProcessed.Count > 0)
		{
			Dictionary<string, object> reward = (Dictionary<string, object>)rewardsToBeProcessed[0];
			string udid = Toolbox.DeviceID.GetID();
			PostAwardReward(udid, reward["fguid"].ToString(), System.Convert.ToInt32(reward["rewardquantity"]));
		}
	}
	
	public void PostGetRewards()
	{
		string udid = Toolbox.DeviceID.GetID();
		string url = retrieveURL + "?udid=" + udid;
		_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
		PostToURLNoEncryption(url);
	}
	
	public void PostGetRewardsByFirstMacAddress()
	{
		string macAddress = Toolbox.DeviceID.GetActiveMACAddresses();
		// Sends a request only when at least one MAC address is known; the query uses the whole
		// string that GetActiveMACAddresses returned.
		if(Toolbox.DeviceID.MacAddresses.Count > 0)
		{
			string url = retrieveURL + "?udid=" + macAddress;
			_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
			PostToURLNoEncryption(url);
		}
	}
	
	public void PostGetRewardsByNextMacAddress()
	{
		string macAddress = Toolbox.DeviceID.GetNextMacAddress();
		// An empty string from GetNextMacAddress sends no request, which ends the search.
		if(macAddress.Length > 0)
		{
			string url = retrieveURL + "?udid=" + macAddress;
			_requestHandler = new rewardsRequestHandler(WaitForRequest_PostGetRewards);
			PostToURLNoEncryption(url);
		}
	}
	
	private IEnumerator WaitForRequest_PostGetRewards(WWW www)
	{
		yield return www;
		// A failed request is dropped with no retry, and the pending list is left as it was.
		if(www.error == null)
		{
			extractRewards(www.text);
		}
	}
	
	public void PostAwardReward(string udid, string fguid, int quantity)
	{
		// Values are joined without escaping: udid abc, fguid g1 and quantity 3 give
		// awardURL?udid=abc&fguid=g1&rewardquantity=3.
		string url = awardURL + "?udid=" + udid + "&fguid=" + fguid + "&rewardquantity=" + quantity;
		_requestHandler = new rewardsRequestHandler(WaitForRequest_PostAwardReward);
		PostToURLNoEncryption(url);
	}
	
	private IEnumerator WaitForRequest_PostAwardReward(WWW www)
	{
		yield return www;
		if(www.error == null)
		{
			// The reward is given only once the server has confirmed it as claimed.
			Dictionary<string, object> reward = (Dictionary<string, object>)rewardsToBeProcessed[0];
			rewardsToBeProcessed.RemoveAt(0);
			numRewards = System.Convert.ToInt32(reward["rewardquantity"]);
			onRewardGiven();
			numRewards = 0;
			BroadcastMessage("FlurryListener", FlurryRewardsMessage.processRewards);
		}
	}
	
	private void PostToURLNoEncryption(string URL)
	{
		WWW www = new WWW(URL);
		// The delegate is called here to create the coroutine, so a later change to
		// _requestHandler does not affect a request already started.
		StartCoroutine(_requestHandler(www));
	}
	
	private void extractRewards(string json)
	{
		Dictionary<string, object> response = Prime31.JsonExtensions.dictionaryFromJson(json);
		// A reply without a Rewards key throws here. A parsed list replaces any entries still
		// pending.
		List<object> rewards = (List<object>)response["Rewards"];
		rewardsToBeProcessed.Clear();
		for(int i = 0; i < rewards.Count; i++)
		{
			rewardsToBeProcessed.Add(rewards[i]);
		}
		if(rewards.Count > 0)
		{
			BroadcastMessage("FlurryListener", FlurryRewardsMessage.processRewards);
		}
	}
	
	public void checkForUnclaimedRewards()
	{
		BroadcastMessage("FlurryListener", FlurryRewardsMessage.startRewardRetrieveByMacAddress);
	}
}
