/*
 * Defines the plain data carriers that the platform IAPSystem classes fill in and pass to
 * callbacks: a product built from store strings, a transaction, and a list type for each whose
 * ToString joins its items into one log line.
 */
using System.Collections.Generic;

namespace IAP
{	
	/// <summary>
	/// Class for in App product information
	/// </summary>
    public class Product
    {
        public string id;
        public string title;
        public string description;
        public string price;
        public string currencySymbol;
        public string currencyCode;
        public string formattedPrice;
        /// <summary>
        /// Both are nullable, so an unset value stays distinct from false or zero. Among the shown
        /// stores, only GoogleV2IAP writes purchaseState, setting it for products it finds
        /// purchased.
        /// </summary>
        public bool? isConsumable;
        public int? purchaseState;


        public override string ToString()
        {
            // purchaseState is left out of this text, and a null isConsumable formats as an empty
            // slot.
            return string.Format("[IAP.Product {0} {1} {2} {3} {4} {5} {6} {7}]", id, title, description, price, currencySymbol, currencyCode, formattedPrice, isConsumable);
        }
    }

	/// <summary>
	/// Class for a list of products used to communicate information about in App products
	/// </summary>
    public class ProductList : List<Product>
    {
        public override string ToString()
		{
            // With two products the result is "[IAP.ProductList [IAP.Product ...]  [IAP.Product
            // ...] ]", because each item is wrapped in spaces. An empty list gives
            // "[IAP.ProductList]".
            string temp = "[IAP.ProductList";
            foreach(Product t in this)
			{
                temp += string.Format(" {0} ", t);
            }
            temp += "]";
            return temp;
        }
    }
	
	/// <summary>
	/// Class for in App transaction information
	/// </summary>
    public class Transaction
	{
        public string productId;
        public string transactionId;
        public string receipt;
        /// <summary>
        /// Purchases built by the Android classes set this to 1. Restored Amazon entitlements leave
        /// it at the default of 0.
        /// </summary>
        public int quantity;
		
        public override string ToString()
		{
            return string.Format("[IAP.Transaction {0} {1} {2} {3}]", productId, transactionId, receipt, quantity);
        }
    }

	/// <summary>
	/// Class for a list of transaction information, used to communicate information about restored in App products
	/// </summary>
    public class TransactionList : List<Transaction>
    {
        public override string ToString()
		{
            string temp = "[IAP.TransactionList";
            foreach(Transaction t in this)
			{
                temp += string.Format(" {0} ", t);
            }
            temp += "]";
            return temp;
        }
    }
}
