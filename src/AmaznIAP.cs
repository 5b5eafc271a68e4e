using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if UNITY_ANDROID
/// <summary>
/// Amazon In Apps implementation of the In App system
/// </summary>
public class AmaznIAP : AndroidIAP
{
	private bool restoreCompleted = false;
	private static System.Action<bool, string, IAP.TransactionList> restoreTransactionsCompletionHandler;
	private static System.Func<bool> readyToRestoreAction;
	
    public AmaznIAP() : base()
	{

	}

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	public override void Init(string key = null) 
	{
		INIT(key);
		AddSdkAvailableHandlers();
	}
	
	public override bool Request(string[] ids, System.Action<bool, string, IAP.ProductList> action = null) 
	{
		Restore(restoreTransactionsCompletionHandler);
		REQUEST_BEGIN(ids, action);
		AddRequestHandlers();
		AmazonIAP.initiateItemDataRequest(ids);
		return true;
	}

	private IEnumerator RestoreCR()
	{
		yield return new WaitForSeconds(30);
		while(!restoreCompleted)
		{
			if(readyToRestoreAction())
			{
				if(restoreTransactionsCompletionHandler != null)
				{
					Restore(restoreTransactionsCompletionHandler);
				}
				restoreCompleted = true;
			}

			yield return null;
		}
	}
	
	public override bool Purchase(IAP.Product product, System.Action<IAP.PurchaseResult, string, IAP.Transaction> action = null) 
	{
		PURCHASE_BEGIN(product, action);
		AddPurchaseHandlers();
		AmazonIAP.initiatePurchaseRequest(product.id);
		return true;
	}
	
	public override bool Restore(System.Action<bool, string, IAP.TransactionList> action = null) 
	{
		RESTORE_BEGIN(action);
		AddPurchaseUpdateHandlers();
		return true;
	}
	
	/*==== PRIVATE ============================================================================*/
	
	private void OnItemDataRequestFinished(List<string> unavailableskus, List<AmazonItem> skus)
	{
		RemoveRequestHandlers();
		IAP.ProductList list = new IAP.ProductList();
		foreach(AmazonItem item in skus)
		{
			IAP.Product product = new IAP.Product();
			product.id = item.sku;
			product.currencySymbol = item.price;
			product.currencyCode = item.price;
			product.description = item.description;
			product.price = item.price;
			product.title = item.title;
			product.formattedPrice = item.price;
			list.Add(product);
		}
		REQUEST_END(true, string.Empty, list);
	}
	
	private void OnItemDataRequestFailed()
	{
		RemoveRequestHandlers();
		
		REQUEST_END(false, string.Empty, null);
	}
	
	private void OnPurchaseUpdateSuccess(List<string> revokedskus, List<AmazonReceipt> receipts)
	{
		RemovePurchaseUpdateHandlers();
		
		IAP.TransactionList list = new IAP.TransactionList();
		foreach(AmazonReceipt item in receipts)
		{
			if(item.type == "ENTITLED")
			{
				IAP.Transaction transaction = new IAP.Transaction();
				transaction.productId = item.sku;
				list.Add(transaction);
			}
		}
		
		RESTORE_END(true, string.Empty, list);
	}
	
	private void OnPurchaseUpdateFailed()
	{
		RemovePurchaseUpdateHandlers();
		
		RESTORE_END(false, "error", null);
	}
	
	private void OnPurchaseSucceeded(AmazonReceipt item)
	{
		RemovePurchaseHandlers();
		
		IAP.Transaction transaction = new IAP.Transaction();
		transaction.productId = item.sku;
		transaction.transactionId = item.token;
		transaction.quantity = 1;
		transaction.receipt = item.token;
		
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
	
	private void OnPurchaseFailed(string error)
	{
		RemovePurchaseHandlers();
		PURCHASE_END(IAP.PurchaseResult.Failed, error, null);
	}

	private void OnSDKAvailable(bool param)
	{
		RemoveSdkAvailableHandlers();
	}
	
	private void AddRequestHandlers()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent += OnItemDataRequestFinished;
		AmazonIAPManager.itemDataRequestFailedEvent += OnItemDataRequestFailed;
	}
	
	private void RemoveRequestHandlers()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= OnItemDataRequestFinished;
		AmazonIAPManager.itemDataRequestFailedEvent -= OnItemDataRequestFailed;
	}
	
	private void AddPurchaseUpdateHandlers()
	{
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += OnPurchaseUpdateSuccess;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += OnPurchaseUpdateFailed;
	}

	private void RemovePurchaseUpdateHandlers()
    {
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= OnPurchaseUpdateSuccess;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= OnPurchaseUpdateFailed;
	}

	private void AddPurchaseHandlers()
	{
		AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSucceeded;
		AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
	}
	
	private void RemovePurchaseHandlers()
	{
		AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSucceeded;
		AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
	}
	
	private void AddSdkAvailableHandlers()
	{
		AmazonIAPManager.onSdkAvailableEvent += OnSDKAvailable;
	}
	
	private void RemoveSdkAvailableHandlers()
	{
		AmazonIAPManager.onSdkAvailableEvent -= OnSDKAvailable;
	}
	
	public static void SetRestoreTransactionsCompletionHandler(System.Action<bool, string, IAP.TransactionList> completionhandler)
	{
		restoreTransactionsCompletionHandler = completionhandler;
	}
	
	public static void SetReadyToRestoreAction(System.Func<bool> completionhandler)
	{
		readyToRestoreAction = completionhandler;
	}
}
#endif
