/*
 * Adds no overrides, so every operation returns the base false.
 */
using UnityEngine;

/// <summary>
/// Metro 8 implementation of the In App system
/// </summary>
public class W8IAP : IAPSystem
{	
    public W8IAP() : base()
	{
		
	}
}
