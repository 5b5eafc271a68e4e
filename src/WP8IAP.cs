/*
 * With no overrides, Request, Purchase and Restore start nothing and return false.
 */
using UnityEngine;

/// <summary>
/// Windows Phone 8 implementation of the In App system
/// </summary>
public class WP8IAP : IAPSystem
{	
    public WP8IAP() : base()
	{
		
	}
}
