using UnityEngine;


#if UNITY_ANDROID
/// <summary>
/// Android implementation of the In Apps system
/// </summary>
public abstract class AndroidIAP : IAPSystem
{	
    protected AndroidIAP() : base()
	{
		
	}
}
#endif
