// Stand-in for the Amazon In-App Purchasing plugin (AmazonIAP): billing, not rebuilt; it answers
// unpaid. An item data request answers each requested SKU with its id as title and an empty price
// and description, none unavailable; every purchase fails as cancelled by the user; answers come
// on the next frame through AmazonIAPManager's events (which also reports, unasked, that the SDK is
// available and that there are no purchase updates). Nothing (no setting, no key) makes a purchase
// succeed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		List<AmazonItem> found = items.Select(sku => new AmazonItem(sku, sku, string.Empty, string.Empty)).ToList();
		UnityEngine.Engine.Later(() => AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), found));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		UnityEngine.Engine.Later(() =>
		{
			Console.WriteLine("[AmazonIAP] purchase of " + sku + " cancelled");
			AmazonIAPManager.RaisePurchaseFailed("User cancelled the purchase of " + sku + ".");
		});
	}
}
