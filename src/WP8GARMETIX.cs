using UnityEngine;
using GARMETIX;

/// <summary>
/// Windows Phone 8 version of the GARMETIXSystem
/// </summary>
public class WP8GARMETIX : GARMETIXSystem
{	
	public WP8GARMETIX() : base()
	{
		
	}
}
