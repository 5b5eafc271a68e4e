// Stand-in for the Prime31 Google Play billing plugin (GoogleIAB): billing, not rebuilt; it answers
// unpaid. init reports billing supported; queryInventory answers with no purchases and each
// requested SKU with its id as title and an empty price and description; every purchase fails as
// cancelled by the user (purchaseFailedEvent with response code 1, Play Billing's
// USER_CANCELED); every consume fails. All answers come on the next frame through
// GoogleIABManager's events.
// SucceedNextPurchaseForTest is for tests only: the next purchase succeeds only after a test's own
// call to it. Nothing else (no setting, no key) makes a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class GoogleIAB
{
	const int UserCanceled = 1;

	static bool s_SucceedNextPurchase;
	static int s_LastOrder;

	public static void init(string publicKey)
	{
		UnityEngine.Engine.Later(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> skuInfos = skus.Select(sku => new GoogleSkuInfo(sku, sku, string.Empty, string.Empty)).ToList();
		UnityEngine.Engine.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), skuInfos));
	}

	public static void purchaseProduct(string sku)
	{
		bool succeed = s_SucceedNextPurchase;
		s_SucceedNextPurchase = false;

		UnityEngine.Engine.Later(() =>
		{
			if (succeed)
			{
				int order = ++s_LastOrder;
				Console.WriteLine("[GoogleIAB] test purchase of " + sku + " succeeded");
				GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase("TEST." + order, sku, GooglePurchase.GooglePurchaseState.Purchased, "test-token-" + order));
			}
			else
			{
				Console.WriteLine("[GoogleIAB] purchase of " + sku + " cancelled");
				GoogleIABManager.RaisePurchaseFailed("User canceled the purchase of " + sku + ".", UserCanceled);
			}
		});
	}

	public static void consumeProduct(string sku)
	{
		UnityEngine.Engine.Later(() => GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku));
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
		{
			consumeProduct(sku);
		}
	}

	/// <summary>
	/// For tests only: makes the next purchaseProduct succeed (once).
	/// </summary>
	public static void SucceedNextPurchaseForTest()
	{
		s_SucceedNextPurchase = true;
	}
}
