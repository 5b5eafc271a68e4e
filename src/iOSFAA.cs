using UnityEngine;
using GARMETIX;

/// <summary>
/// iOS version of the GARMETIXSystem
/// </summary>
public class iOSFAA : GARMETIXSystem
{
    public iOSFAA() : base()
	{

	}
}
