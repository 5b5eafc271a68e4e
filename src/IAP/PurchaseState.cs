namespace IAP {
    /// <summary>
    /// Values that Product.purchaseState holds. The store's own state is stored as an int
    /// (GoogleV2IAP), so Purchased must equal GooglePurchase.GooglePurchaseState.Purchased.
    /// </summary>
    public class PurchaseState {
        public const int Purchased = 0;
    }
}
