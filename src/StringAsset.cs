/*
 * Asset that stores one string, editable in the inspector.
 */
using UnityEngine;

public class StringAsset : ScriptableObject {

	public string theString;
	
	
	
}
