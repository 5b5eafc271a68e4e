/*
 * Starts two coroutines; each waits a frame at a time until its manager's static system is set,
 * then calls Init on it once.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour
{
	private void Start()
	{	
		StartCoroutine(SocialGamingInit());
		StartCoroutine(TapJoyInit());
	}
	
	
	IEnumerator SocialGamingInit()
	{
		while( SocialGamingManager.system == null )
			yield return null;
		
		SocialGamingManager.system.Init();
	}
	
	IEnumerator TapJoyInit()
	{
		while( TJManager.system == null )
			yield return null;
		
		TJManager.system.Init();
	}
}
