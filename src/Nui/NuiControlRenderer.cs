using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the texture atlas and font sheet that a set of Nui controls draw from, and the controls
/// created with it. The scene sets the two assets. Nothing is drawn here: the list of controls is
/// what would be drawn, so a host can print the screen from it.
/// </summary>
public class NuiControlRenderer : MonoBehaviour {
	public TextureAtlasAsset textureAtlasAsset;
	public FontSheetAsset fontSheetAsset;

	protected List<NuiControl> m_Controls = new List<NuiControl>();

	/// <summary>
	/// Null while no atlas asset is set or its atlas is not loaded.
	/// </summary>
	public TextureAtlas textureAtlas {
		get {
			return textureAtlasAsset != null
				? textureAtlasAsset.theTextureAtlas
				: null;
		}
	}

	/// <summary>
	/// Null while no font sheet asset is set or its sheet is not loaded.
	/// </summary>
	public FontSheet fontSheet {
		get {
			return fontSheetAsset != null
				? fontSheetAsset.theFontSheet
				: null;
		}
	}

	/// <summary>
	/// The live controls created with this renderer, in creation order. Destroyed ones are dropped.
	/// </summary>
	public NuiControl[] controls {
		get {
			m_Controls.RemoveAll(control => control == null);
			return m_Controls.ToArray();
		}
	}

	internal void Add(NuiControl control) {
		m_Controls.Add(control);
	}
}
