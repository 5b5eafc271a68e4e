// Stand-in for the Amazon In-App Purchasing plugin (AmazonItem): a product as the store describes
// it.
public class AmazonItem
{
	internal AmazonItem(string sku, string title, string description, string price)
	{
		this.sku = sku;
		this.title = title;
		this.description = description;
		this.price = price;
	}

	public string sku { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }
}
