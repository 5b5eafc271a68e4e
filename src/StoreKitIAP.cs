/*
 * Overrides nothing, so Request, Purchase and Restore keep returning the base false.
 */
using UnityEngine;

/// <summary>
/// iOS StoreKit implementation of the In App system
/// </summary>
public class StoreKitIAP : IAPSystem
{	
    public StoreKitIAP() : base()
	{
		
	}
}
