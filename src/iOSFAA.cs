/*
 * Derives from FlurrySystem and adds only a constructor calling base.
 */
using UnityEngine;
using Flurry;

/// <summary>
/// iOS version of the FlurrySystem
/// </summary>
public class iOSFAA : FlurrySystem
{
    public iOSFAA() : base()
	{

	}
}
