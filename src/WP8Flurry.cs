using UnityEngine;
using Flurry;

/// <summary>
/// Windows Phone 8 version of the FlurrySystem
/// </summary>
public class WP8Flurry : FlurrySystem
{	
	public WP8Flurry() : base()
	{
		
	}
}
