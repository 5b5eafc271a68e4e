// Stand-in for the Amazon In-App Purchasing plugin (AmazonReceipt): the receipt of a purchase.
public class AmazonReceipt
{
	public string sku { get; private set; }
	public string token { get; private set; }

	/// <summary>
	/// "CONSUMABLE", "ENTITLED" or "SUBSCRIPTION".
	/// </summary>
	public string type { get; private set; }
}
