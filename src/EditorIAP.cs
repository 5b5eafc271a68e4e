/*
 * Holds inspector-editable settings for simulated request, purchase and restore: whether each
 * begins, its wait in seconds and its result. No IAPSystem method is overridden here, so calls get
 * the base defaults.
 */
using UnityEngine;

/// <summary>
/// Editor version of the In Apps system used for test purposes only
/// </summary>
public class EditorIAP : IAPSystem
{
	public bool ProductsAreInvalid = false;
	
	public bool 				requestBegin = true;
	public float 				requestWait = 2;
	public bool 				requestResult = true;
	public bool 				purchaseBegin = true;
	public float 				purchaseWait = 2;
	public IAP.PurchaseResult 	purchaseResult;
	public bool 				restoreBegin = true;
	public float 				restoreWait = 2;
	public bool 				restoreResult = true;
	public string[] 			restoreProducts;
	
    public EditorIAP() : base()
	{
		
	}
}
