/*
 * Stands in when payments are disabled. Init does nothing, and Request, Purchase and Restore
 * return false without beginning an operation, so neither caller actions nor the static operation
 * events ever fire.
 */
using UnityEngine;

/// <summary>
/// Dummy implementation of the InApp system used when the payment system is disabled
/// </summary>
public class DummyIAP : IAPSystem
{	
    public DummyIAP() : base()
	{
		
	}
	
	public override void Init(string key = null) 
	{
		
	}
	
	public override bool Request(string[] ids, System.Action<bool, string, IAP.ProductList> action = null) 
	{
		return false;
	}
	
	public override bool Purchase(IAP.Product product, System.Action<IAP.PurchaseResult, string, IAP.Transaction> action = null) 
	{
		return false;
	}
	
	public override bool Restore(System.Action<bool, string, IAP.TransactionList> action = null) 
	{
		return false;
	}
}
