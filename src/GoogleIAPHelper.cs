/*
 * Registers restore handlers with GoogleV2IAP in Start. On any frame where thingsToConsume is set,
 * it sends the product IDs held in tList to GoogleIAB.consumeProducts in one call, then clears the
 * flag.
 */
using UnityEngine;
using System;

public class GoogleIAPHelper : MonoBehaviour {
	
	private static GoogleIAPHelper _instance;
	public static GoogleIAPHelper instance { get { return _instance; } }
	void Awake() { _instance = this; }
	bool thingsToConsume;
	IAP.TransactionList tList;
	string[] productsToConsume;
	
	void Start() {
		GoogleV2IAP.SetRestoreTransactionsCompletionHandler(OnRestorePurchases);
		GoogleV2IAP.SetReadyToRestoreAction(AreWeReadyToRestore);
		thingsToConsume = false;
		tList = new IAP.TransactionList();
	}
	
	void Update() {
		if(thingsToConsume) {
			productsToConsume = new string[tList.Count];
			for (int i = 0; i < tList.Count; i++) {
				string tempname = tList[i].productId;
				productsToConsume[i] = tempname;
				Debug.Log("Consume "+tempname);
			}
			// An empty list skips the call but still clears the flag below.
			if(productsToConsume.Length>0) { GoogleIAB.consumeProducts(productsToConsume); }
			thingsToConsume = false;
		}
	}
	
	void OnRestorePurchases(bool success, IAP.TransactionList transactionList) {
		Debug.Log("Restore - OnRestorePurchases - success = "+success);
	}
	
	bool AreWeReadyToRestore() {
		return true;       
	}
	
	public bool IsProductConsumable(string pid) {
		Debug.Log("IsProductConsumable "+pid);
		// The match ignores case: the two listed IDs are non-consumable, and every other ID is
		// consumable.
		if(String.Compare(pid, "drq.iap.special.removeads",true) == 0) { return false; }
		if(String.Compare(pid, "drq.iap.special.incregenlives",true) == 0) { return false; }
		return true;
	}
}
