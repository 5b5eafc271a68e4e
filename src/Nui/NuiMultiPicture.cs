using UnityEngine;

/// <summary>
/// Shows one of several textures from the renderer's atlas, chosen by textureIndex.
/// </summary>
public class NuiMultiPicture : NuiControl {
	protected string[] m_TextureNames = null;
	protected int m_TextureIndex = 0;
	protected bool m_FlippedX = false;

	public static NuiMultiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textureNames, float depth) {
		NuiMultiPicture picture = CreateControl<NuiMultiPicture>(name, renderer, localPosition, depth);
		picture.m_TextureNames = textureNames;
		return picture;
	}

	/// <summary>
	/// Index into the texture names given at creation. An index outside them shows nothing.
	/// </summary>
	public int textureIndex {
		get {
			return m_TextureIndex;
		}

		set {
			m_TextureIndex = value;
		}
	}

	/// <summary>
	/// Mirrors the texture left to right. Drawing only.
	/// </summary>
	public bool flippedX {
		set {
			m_FlippedX = value;
		}
	}

	protected override Vector2 contentSize {
		get {
			return TextureSize(textureName);
		}
	}

	public override string textureName {
		get {
			if (m_TextureNames == null || m_TextureIndex < 0 || m_TextureIndex >= m_TextureNames.Length) {
				return null;
			}

			return m_TextureNames[m_TextureIndex];
		}
	}
}
