/*
 * Builds a TextureAtlas from the loaded text whenever the asset is enabled, if both material and
 * text are present; refresh reruns disable and enable to rebuild it.
 */
using UnityEngine;

public class TextureAtlasAsset : CompoundTexture
{
	protected TextureAtlas _textureAtlas = null;
	public TextureAtlas theTextureAtlas
	{
		get
		{
			return _textureAtlas;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		createTextureAtlas();
	}

	protected override void OnDisable()
	{
		_textureAtlas = null;
		base.OnDisable();
	}

	protected void createTextureAtlas()
	{
		if(material != null && textAsset != null)
		{
			_textureAtlas = new TextureAtlas(textAsset.text);
		}
	}

	public void refresh()
	{
		OnDisable();
		OnEnable();
	}
}
