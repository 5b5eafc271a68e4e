/*
 * Bundled text assets for one platform, looked up by name.
 */
using System.Linq;
using UnityEngine;


public class DataListAsset : ScriptableObject
{
    public	TextAsset[]	textAssets;

	public
	TextAsset	GetTextAsset(string name)
	{
		TextAsset	result = null;

		if(textAssets != null)
		{
			// Matches on the hash code of the name rather than comparing the strings; the first
			// match wins.
			int		hash = name.GetHashCode();
			result = textAssets.FirstOrDefault(asset => asset != null && asset.name.GetHashCode() == hash);
		}

		return result;
	}
}
