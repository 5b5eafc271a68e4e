using UnityEngine;

/// <summary>
/// One texture from the renderer's atlas. With no texture it is a plain block of its colour.
/// </summary>
public class NuiPicture : NuiControl {
	protected string m_TextureName = null;
	protected bool m_HasSize = false;
	protected Vector2 m_Size = Vector2.zero;

	public static NuiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string textureName, float depth) {
		NuiPicture picture = CreateControl<NuiPicture>(name, renderer, localPosition, depth);
		picture.m_TextureName = textureName;
		return picture;
	}

	/// <summary>
	/// Unscaled size in world units, replacing the size of the texture's frame.
	/// </summary>
	public Vector2 size {
		set {
			m_Size = value;
			m_HasSize = true;
		}
	}

	protected override Vector2 contentSize {
		get {
			return m_HasSize
				? m_Size
				: TextureSize(m_TextureName);
		}
	}

	public override string textureName {
		get {
			return m_TextureName;
		}
	}
}
