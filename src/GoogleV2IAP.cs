using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if UNITY_ANDROID
/// <summary>
/// Google Play V2 IAP implementation of the In App system
/// </summary>
public class GoogleV2IAP : IAPSystem
{
	private bool _billingSupported = false;
	private IAP.TransactionList _transactionsToRestore;
	private IAP.TransactionList tList;
	private bool restoreCompleted = false;
	private static System.Action<bool, IAP.TransactionList> restoreTransactionsCompletionHandler;
	private static System.Func<bool> readyToRestoreAction;
	
	public static bool billingSupported = false;
	
    public GoogleV2IAP() : base()
	{

	}
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	public override void Init(string key = null) 
	{
		INIT(key);
        GoogleIABManager.billingSupportedEvent += OnBillingSupported;
        GoogleIAB.init(key);
	}
	
	public override bool Request(string[] ids, System.Action<bool, string, IAP.ProductList> action = null) 
	{
		if(_billingSupported)
		{
			REQUEST_BEGIN(ids, action);
			AddRequestHandlers();
			GoogleIAB.queryInventory(ids);
			return true;
		}
		return false;
	}

	public override bool Purchase(IAP.Product product, System.Action<IAP.PurchaseResult, string, IAP.Transaction> action = null) 
	{
		if(_billingSupported)
		{
			PURCHASE_BEGIN(product, action);
			AddPurchaseHandlers();
			GoogleIAB.purchaseProduct(product.id);
			return true;
		}
		return false;
	}
	
	public override bool Restore(System.Action<bool, string, IAP.TransactionList> action = null) 
	{
		if(_billingSupported)
		{
			RESTORE_BEGIN(action);
			_transactionsToRestore = new IAP.TransactionList();
			AddRestoreHandlers();
			return true;
		}
		return false;
	}
	
	public static void SetRestoreTransactionsCompletionHandler(System.Action<bool, IAP.TransactionList> completionhandler)
	{
		restoreTransactionsCompletionHandler = completionhandler;
	}
	
	public static void SetReadyToRestoreAction(System.Func<bool> completionhandler)
	{
		readyToRestoreAction = completionhandler;
	}

	/*==== PRIVATE ============================================================================*/
	
	private void OnItemDataRequestFinished(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
		tList = new IAP.TransactionList();
		restoreCompleted = false;
        RemoveRequestHandlers();
        IAP.ProductList list = new IAP.ProductList();
		foreach(GoogleSkuInfo item in skus)
		{
			IAP.Product product = new IAP.Product();
			product.id = item.productId;
			product.currencySymbol = item.price;
			product.currencyCode = item.price;
			product.description = item.description;
			product.price = item.price;
			product.title = item.title;
			product.formattedPrice = item.price;
			list.Add(product);
		}
		foreach(GooglePurchase item in purchases)
		{
			if(item.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				foreach(IAP.Product product in list)
				{
					if(product.id == item.productId)
					{
						product.purchaseState = (int)GooglePurchase.GooglePurchaseState.Purchased;
						IAP.Transaction transaction = new IAP.Transaction();
						transaction.productId = product.id;
						transaction.quantity = 1;
						tList.Add(transaction);
						break;
					}
				}
			}
		}
		if(tList.Count > 0)
		{
			StartCoroutine(RestoreCR());
		}
		REQUEST_END(true, string.Empty, list);
	}
	
	private void OnItemDataRequestFailed(string error)
    { 
        RemoveRequestHandlers();
        REQUEST_END(false, string.Empty, null);
	}

	private IEnumerator RestoreCR()
	{
		yield return new WaitForSeconds(1);
		while(!restoreCompleted)
		{
			if(readyToRestoreAction())
			{
				restoreTransactionsCompletionHandler(true, tList);
				tList.Clear();
				restoreCompleted = true;
			}
			yield return null;
		}
	}
	
	private void OnPurchaseSucceeded(GooglePurchase item)
	{
		RemovePurchaseHandlers();
		
		Debug.Log ("OnPurchaseSucceeded " + item.productId);
		
		IAP.Transaction transaction = new IAP.Transaction();
		transaction.productId = item.productId;
		transaction.transactionId = item.orderId;
		transaction.quantity = 1;
		transaction.receipt = item.purchaseToken;
		
		if (GoogleIAPHelper.instance.IsProductConsumable (item.productId))
		{
			AddConsumeHandlers ();
			GoogleIAB.consumeProduct(item.productId);
		}
		
		PURCHASE_END(IAP.PurchaseResult.Succeeded, string.Empty, transaction);
	}

	private void OnPurchaseSucceeded(string itemId, string developerPayload)
	{
		RemovePurchaseHandlers();
		
		IAP.Transaction transaction = new IAP.Transaction();
		transaction.productId = itemId;
		transaction.transactionId = string.Empty;
		transaction.quantity = 1;
		transaction.receipt = string.Empty;
		
		PURCHASE_END(IAP.PurchaseResult.Succeeded, string.Empty, transaction);
	}
	
	private void OnPurchaseCancelled(string itemId, string developerPayload)
	{
		RemovePurchaseHandlers();
		
		PURCHASE_END(IAP.PurchaseResult.Cancelled, string.Empty, null);
	}
	
	private void OnPurchaseFailed(string error, int errorcode)
	{
		RemovePurchaseHandlers();
		PURCHASE_END(IAP.PurchaseResult.Failed, error, null);
	}

	private void OnConsumeSucceeded(GooglePurchase item)
	{	
		RemoveConsumeHandlers();
	}
	
	private void OnConsumeCancelled(string itemId, string developerPayload)
	{
		RemoveConsumeHandlers();
	}
	
	private void OnConsumeFailed(string error)
	{
		RemoveConsumeHandlers();
	}
	
	private void OnRestoreTransaction(GooglePurchase items)
	{
		
	}

	private void OnRestoreTransaction(string itemId, string developerPayload)
	{
		IAP.Transaction transaction = new IAP.Transaction();
		transaction.productId = itemId;
		transaction.transactionId = string.Empty;
		transaction.quantity = 1;
		transaction.receipt = string.Empty;
		_transactionsToRestore.Add(transaction);
	}
	
	private void OnTransactionsRestored()
	{
		RemoveRestoreHandlers();
		RESTORE_END(false, string.Empty, _transactionsToRestore);
		_transactionsToRestore = null;
	}
	
	private void OnTransactionsRestoreFailed(string error)
	{
		RemoveRestoreHandlers();
		RESTORE_END(false, error, null);
		_transactionsToRestore = null;
	}

    private void OnBillingSupported()
    {
        GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
        _billingSupported = true;
        billingSupported = true;
    }
	
	private void AddRequestHandlers()
    {
        GoogleIABManager.queryInventorySucceededEvent += OnItemDataRequestFinished;
        GoogleIABManager.queryInventoryFailedEvent += OnItemDataRequestFailed;
    }

    private void RemoveRequestHandlers()
    {
        GoogleIABManager.queryInventorySucceededEvent -= OnItemDataRequestFinished;
        GoogleIABManager.queryInventoryFailedEvent -= OnItemDataRequestFailed;
    }
	
	private void AddPurchaseHandlers()
	{
        GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
	}
	
	private void RemovePurchaseHandlers()
	{
        GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

    private void AddConsumeHandlers()
    {
        GoogleIABManager.consumePurchaseSucceededEvent += OnConsumeSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += OnConsumeFailed;
    }

    private void RemoveConsumeHandlers()
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumeSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent -= OnConsumeFailed;
    }
	
	private void AddRestoreHandlers()
	{
	}

	private void RemoveRestoreHandlers()
	{
	}
}
#endif
