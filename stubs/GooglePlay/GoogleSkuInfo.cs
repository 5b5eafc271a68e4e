// Stand-in for the Prime31 Google Play billing plugin (GoogleSkuInfo): a product as billing
// describes it.
public class GoogleSkuInfo
{
	internal GoogleSkuInfo(string productId, string title, string description, string price)
	{
		this.productId = productId;
		this.title = title;
		this.description = description;
		this.price = price;
	}

	public string productId { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }
}
