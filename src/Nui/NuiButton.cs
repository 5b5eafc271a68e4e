using UnityEngine;
using Nui;

/// <summary>
/// A picture that can be pressed. A touch that begins on it presses it (down texture and colour);
/// if the touch ends on it, onTouchEnded fires; if it slides off first, the press is dropped. A
/// locked button shows its locked texture and colour and, like a hidden or disabled one, takes no
/// touch.
/// </summary>
public class NuiButton : NuiControl {
	public delegate void TouchHandler(NuiButton sender, CustomTouch touch);

	public event TouchHandler onTouchEnded;

	protected string m_UpTexture = null;
	protected string m_DownTexture = null;
	protected string m_LockedTexture = null;
	protected Color m_UpColour = Color.white;
	protected Color m_DownColour = Color.white;
	protected Color m_LockedColour = Color.white;
	protected TouchOffset m_UpTouchOffset = new TouchOffset(0f);
	protected TouchBox m_TouchBox = null;

	/// <summary>
	/// The locked texture is the up texture.
	/// </summary>
	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, float depth) {
		return Create(name, renderer, localPosition, upTexture, downTexture, upTexture, depth);
	}

	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, string lockedTexture, float depth) {
		NuiButton button = CreateControl<NuiButton>(name, renderer, localPosition, depth);
		button.m_UpTexture = upTexture;
		button.m_DownTexture = downTexture;
		button.m_LockedTexture = lockedTexture;

		button.m_TouchBox = new TouchBox();
		button.m_TouchBox.onTouchEnded += button.TouchBoxEnded;
		return button;
	}

	/// <summary>
	/// textures holds the up, down and locked textures, in that order.
	/// </summary>
	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textures, float depth) {
		return Create(name, renderer, localPosition, textures[0], textures[1], textures[2], depth);
	}

	public Color upColour {
		get {
			return m_UpColour;
		}

		set {
			m_UpColour = value;
		}
	}

	public Color downColour {
		set {
			m_DownColour = value;
		}
	}

	public Color lockedColour {
		get {
			return m_LockedColour;
		}

		set {
			m_LockedColour = value;
		}
	}

	/// <summary>
	/// Grows (or, negative, shrinks) the rectangle that takes touches.
	/// </summary>
	public TouchOffset upTouchOffset {
		set {
			m_UpTouchOffset = value;
		}
	}

	/// <summary>
	/// A touch began on the button and has not ended or left it.
	/// </summary>
	protected bool pressed {
		get {
			return m_TouchBox != null && m_TouchBox.touchFingerId != null;
		}
	}

	protected override Vector2 contentSize {
		get {
			return TextureSize(m_UpTexture);
		}
	}

	/// <summary>
	/// The texture shown now: locked, down (while pressed) or up.
	/// </summary>
	public override string textureName {
		get {
			if (m_Locked) {
				return m_LockedTexture;
			}

			return pressed
				? m_DownTexture
				: m_UpTexture;
		}
	}

	private void Update() {
		if (m_TouchBox != null) {
			UpdateTouchBox(m_TouchBox, Grow(worldRect, m_UpTouchOffset));
		}
	}

	private void TouchBoxEnded(TouchBox sender, CustomTouch touch) {
		if (onTouchEnded != null) {
			onTouchEnded(this, touch);
		}
	}
}
