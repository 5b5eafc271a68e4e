/*
 * Holds a font sheet and two template sprites behind a static instance that is set in Awake and
 * cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Supersonic;


public class SpriteExample : MonoBehaviour
{
	private static SpriteExample _instance;

	public FontSheetAsset fontSheetAsset;

	public SuSprite spriteToClone;
	public SuSprite MainAtlasSpriteToClone;

	public static SpriteExample instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		_instance = this;
	}
	
	void OnDestroy ()
	{
		_instance = null;
	}

	IEnumerator Start ()
	{
		return null;
	}

	void SetUVs(int count)
	{
	}
}
