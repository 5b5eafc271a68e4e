// Stand-in for the Amazon In-App Purchasing plugin (AmazonIAP): billing, not rebuilt; it answers
// unpaid. An item data request answers each requested SKU with its id as title and an empty price
// and description, none unavailable; every purchase fails as cancelled by the user; answers come
// on the next frame through AmazonIAPManager's events (which also reports, unasked, that the SDK is
// available and that there are no purchase updates).
// SucceedNextPurchaseForTest is for tests only: the next purchase succeeds only after a test's own
// call to it. Nothing else (no setting, no key) makes a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AmazonIAP
{
	static bool s_SucceedNextPurchase;
	static int s_LastReceipt;

	public static void initiateItemDataRequest(string[] items)
	{
		List<AmazonItem> found = items.Select(sku => new AmazonItem(sku, sku, string.Empty, string.Empty)).ToList();
		UnityEngine.Engine.Later(() => AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), found));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		bool succeed = s_SucceedNextPurchase;
		s_SucceedNextPurchase = false;

		UnityEngine.Engine.Later(() =>
		{
			if (succeed)
			{
				Console.WriteLine("[AmazonIAP] test purchase of " + sku + " succeeded");
				AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt(sku, "test-token-" + (++s_LastReceipt), "CONSUMABLE"));
			}
			else
			{
				Console.WriteLine("[AmazonIAP] purchase of " + sku + " cancelled");
				AmazonIAPManager.RaisePurchaseFailed("User cancelled the purchase of " + sku + ".");
			}
		});
	}

	/// <summary>
	/// For tests only: makes the next initiatePurchaseRequest succeed (once).
	/// </summary>
	public static void SucceedNextPurchaseForTest()
	{
		s_SucceedNextPurchase = true;
	}
}
