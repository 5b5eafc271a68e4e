/*
 * Builds a FontSheet from the loaded text whenever the asset is enabled, if both material and text
 * are present; refresh reruns disable and enable to rebuild it.
 */
using UnityEngine;

public class FontSheetAsset : CompoundTexture 
{
	protected FontSheet _fontSheet = null;
	public FontSheet theFontSheet
	{
		get
		{
			return _fontSheet;
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		createFontSheet();
	}

	protected override void OnDisable()
	{
		_fontSheet = null;
		base.OnDisable();
	}
	
	protected void createFontSheet()
	{
		if(material != null && textAsset != null)
		{
			_fontSheet = new FontSheet(textAsset.text);
		}
	}

	public void refresh()
	{
		OnDisable();
		OnEnable();
	}
}
