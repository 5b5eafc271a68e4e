// Stand-in for the Prime31 Google Play billing plugin (GooglePurchase): a purchase as billing
// reports it.
public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased = 0,
	}

	internal GooglePurchase(string orderId, string productId, GooglePurchaseState purchaseState, string purchaseToken)
	{
		this.orderId = orderId;
		this.productId = productId;
		this.purchaseState = purchaseState;
		this.purchaseToken = purchaseToken;
	}

	public string orderId { get; private set; }
	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }
	public string purchaseToken { get; private set; }
}
