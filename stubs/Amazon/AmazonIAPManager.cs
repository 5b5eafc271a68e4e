// Stand-in for the Amazon In-App Purchasing plugin (AmazonIAPManager): the events through which
// billing answers, raised by the stand-in AmazonIAP. The SDK also reports on its own: on the frame
// after a handler is attached to onSdkAvailableEvent, that handler (if still attached) hears that
// the SDK is available (in test mode); likewise a handler attached to
// purchaseUpdatesRequestSuccessfulEvent hears the purchase updates: nothing revoked, no receipts.
// The failure events of those two, itemDataRequestFailedEvent and purchaseSuccessfulEvent are never
// raised.
using System;
using System.Collections.Generic;

public static class AmazonIAPManager
{
	static Action<bool> s_OnSdkAvailable;
	static Action<List<string>, List<AmazonReceipt>> s_PurchaseUpdatesSuccessful;

	public static event Action<bool> onSdkAvailableEvent
	{
		add
		{
			s_OnSdkAvailable += value;
			UnityEngine.Engine.Later(() =>
			{
				if (IsAttached(s_OnSdkAvailable, value))
				{
					value(true);
				}
			});
		}
		remove
		{
			s_OnSdkAvailable -= value;
		}
	}

	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent
	{
		add
		{
			s_PurchaseUpdatesSuccessful += value;
			UnityEngine.Engine.Later(() =>
			{
				if (IsAttached(s_PurchaseUpdatesSuccessful, value))
				{
					value(new List<string>(), new List<AmazonReceipt>());
				}
			});
		}
		remove
		{
			s_PurchaseUpdatesSuccessful -= value;
		}
	}

	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action itemDataRequestFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;

	/// <summary>
	/// Whether the handler is still attached when its answer comes (it gets no answer otherwise).
	/// </summary>
	static bool IsAttached(Delegate handlers, Delegate handler)
	{
		return handlers != null && Array.IndexOf(handlers.GetInvocationList(), handler) >= 0;
	}

	internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> items)
	{
		if (itemDataRequestFinishedEvent != null)
		{
			itemDataRequestFinishedEvent(unavailableSkus, items);
		}
	}

	internal static void RaisePurchaseFailed(string reason)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(reason);
		}
	}
}
