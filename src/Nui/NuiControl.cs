using System;
using System.Collections.Generic;
using UnityEngine;
using Nui;

/// <summary>
/// Base of every Nui control: a MonoBehaviour on its own GameObject, in a tree of controls.
/// Positions are in world units (the cameras' orthographic units, origin at the screen centre, y
/// up). A control's world position is the sum of its own and its parents' local positions; a
/// control's scale and rotation apply to itself only, not to its children. hidden, locked and
/// disabled apply to the control itself; the Recursive setters apply them to the whole subtree.
/// </summary>
public abstract class NuiControl : MonoBehaviour {
	protected NuiControlRenderer m_Renderer = null;
	protected NuiControl m_Parent = null;
	protected List<NuiControl> m_Children = new List<NuiControl>();

	protected Vector2 m_LocalPosition = Vector2.zero;
	protected Vector2 m_Scale = Vector2.one;
	protected float m_LocalRotation = 0f;
	protected float m_Depth = 0f;
	protected Color m_Colour = Color.white;
	protected HorizontalAnchor m_HorizontalAnchor = HorizontalAnchor.Centre;

	protected bool m_Hidden = false;
	protected bool m_Locked = false;
	protected bool m_Disabled = false;

	// One-entry cache of the last texture size looked up, so touch tests need no atlas scan each
	// frame.
	private TextureAtlas m_SizeAtlas = null;
	private string m_SizeTextureName = null;
	private Vector2 m_SizeValue = Vector2.zero;

	/// <summary>
	/// Makes a GameObject named name holding a new control of type T. The control registers with
	/// renderer, if there is one.
	/// </summary>
	protected static T CreateControl<T>(string name, NuiControlRenderer renderer, Vector2 localPosition, float depth) where T : NuiControl {
		GameObject go = new GameObject(name);
		T control = go.AddComponent<T>();
		control.m_Renderer = renderer;
		control.m_LocalPosition = localPosition;
		control.m_Depth = depth;

		if (renderer != null) {
			renderer.Add(control);
		}

		return control;
	}

	#region Tree

	/// <summary>
	/// Moves the control under another control (null: no parent). Its GameObject's transform is
	/// re-parented with it.
	/// </summary>
	public NuiControl parent {
		set {
			if (ReferenceEquals(m_Parent, value)) {
				return;
			}

			if (!ReferenceEquals(m_Parent, null)) {
				m_Parent.m_Children.Remove(this);
			}

			m_Parent = value;

			if (!ReferenceEquals(m_Parent, null)) {
				m_Parent.m_Children.Add(this);
				transform.parent = m_Parent.transform;
			} else {
				transform.parent = null;
			}
		}
	}

	#endregion

	#region Placement

	public Vector2 localPosition {
		get {
			return m_LocalPosition;
		}

		set {
			m_LocalPosition = value;
		}
	}

	public float localPositionX {
		get {
			return m_LocalPosition.x;
		}

		set {
			m_LocalPosition.x = value;
		}
	}

	public float localPositionY {
		get {
			return m_LocalPosition.y;
		}

		set {
			m_LocalPosition.y = value;
		}
	}

	public Vector2 scale {
		get {
			return m_Scale;
		}

		set {
			m_Scale = value;
		}
	}

	/// <summary>
	/// In degrees. Drawing only: the touch rectangle stays upright.
	/// </summary>
	public float localRotation {
		set {
			m_LocalRotation = value;
		}
	}

	/// <summary>
	/// Draw order: smaller is nearer the viewer.
	/// </summary>
	public float depth {
		set {
			m_Depth = value;
		}
	}

	/// <summary>
	/// Which edge of the control its position marks: Centre (the default), Left or Right.
	/// </summary>
	public HorizontalAnchor horizontalAnchor {
		set {
			m_HorizontalAnchor = value;
		}
	}

	public Color colour {
		get {
			return m_Colour;
		}

		set {
			m_Colour = value;
		}
	}

	#endregion

	#region State

	/// <summary>
	/// A hidden control is not drawn and takes no touch. Its children are not affected.
	/// </summary>
	public bool hidden {
		get {
			return m_Hidden;
		}

		set {
			m_Hidden = value;
		}
	}

	public bool hiddenRecursive {
		set {
			m_Hidden = value;
			foreach (NuiControl child in m_Children) {
				child.hiddenRecursive = value;
			}
		}
	}

	/// <summary>
	/// A locked control takes no touch; a locked button shows its locked texture and colour.
	/// </summary>
	public bool locked {
		get {
			return m_Locked;
		}

		set {
			m_Locked = value;
		}
	}

	public bool lockedRecursive {
		set {
			m_Locked = value;
			foreach (NuiControl child in m_Children) {
				child.lockedRecursive = value;
			}
		}
	}

	/// <summary>
	/// A disabled control takes no touch but looks as usual.
	/// </summary>
	public bool disabled {
		set {
			m_Disabled = value;
		}
	}

	public bool disabledRecursive {
		set {
			m_Disabled = value;
			foreach (NuiControl child in m_Children) {
				child.disabledRecursive = value;
			}
		}
	}

	#endregion

	#region What would be drawn

	/// <summary>
	/// Sum of the local positions of the control and its parents.
	/// </summary>
	public Vector2 worldPosition {
		get {
			float x = m_LocalPosition.x;
			float y = m_LocalPosition.y;
			for (NuiControl p = m_Parent; !ReferenceEquals(p, null); p = p.m_Parent) {
				x += p.m_LocalPosition.x;
				y += p.m_LocalPosition.y;
			}

			return new Vector2(x, y);
		}
	}

	/// <summary>
	/// The world rectangle the control covers: its size times its scale, placed by its anchor
	/// (vertically centred on its position, except text, whose position is its top). A touch
	/// inside it reaches the control; a host presses its centre to tap it.
	/// </summary>
	public virtual Rect worldRect {
		get {
			Vector2 size = contentSize;
			float w = size.x * Math.Abs(m_Scale.x);
			float h = size.y * Math.Abs(m_Scale.y);
			Vector2 p = worldPosition;

			float xMin = p.x - w * 0.5f;
			if (m_HorizontalAnchor == HorizontalAnchor.Left) {
				xMin = p.x;
			} else if (m_HorizontalAnchor == HorizontalAnchor.Right) {
				xMin = p.x - w;
			}

			float yMin = isTopAnchored
				? p.y - h
				: p.y - h * 0.5f;

			return new Rect(xMin, yMin, w, h);
		}
	}

	/// <summary>
	/// The text shown, as it is laid out (text controls); null for other controls.
	/// </summary>
	public virtual string displayText {
		get {
			return null;
		}
	}

	/// <summary>
	/// The name of the texture shown now (pictures, buttons, the slider's thumb); null for other
	/// controls.
	/// </summary>
	public virtual string textureName {
		get {
			return null;
		}
	}

	#endregion

	#region Helpers for the controls

	/// <summary>
	/// Unscaled size of what the control draws, in world units.
	/// </summary>
	protected virtual Vector2 contentSize {
		get {
			return Vector2.zero;
		}
	}

	protected virtual bool isTopAnchored {
		get {
			return false;
		}
	}

	protected FontSheet fontSheet {
		get {
			return m_Renderer != null
				? m_Renderer.fontSheet
				: null;
		}
	}

	/// <summary>
	/// Size of a texture's frame in the renderer's atlas: one atlas pixel is one world unit. Zero
	/// when there is no atlas or no such texture.
	/// </summary>
	protected Vector2 TextureSize(string textureName) {
		TextureAtlas atlas = m_Renderer != null
			? m_Renderer.textureAtlas
			: null;

		if (atlas == null || textureName == null) {
			return Vector2.zero;
		}

		if (!ReferenceEquals(atlas, m_SizeAtlas) || textureName != m_SizeTextureName) {
			TextureAtlas.SubTexture subTexture = atlas.GetSubTexture(textureName);
			m_SizeValue = subTexture != null
				? new Vector2(subTexture.frame.width, subTexture.frame.height)
				: Vector2.zero;
			m_SizeAtlas = atlas;
			m_SizeTextureName = textureName;
		}

		return m_SizeValue;
	}

	/// <summary>
	/// Hidden, locked and disabled controls take no touch.
	/// </summary>
	protected bool takesTouches {
		get {
			return !m_Hidden && !m_Locked && !m_Disabled;
		}
	}

	/// <summary>
	/// Runs box over this frame's touches (CustomInput.touches) with the given world rectangle.
	/// While the control takes no touch the box is disabled, which drops any finger it held.
	/// </summary>
	protected void UpdateTouchBox(TouchBox box, Rect rect) {
		if (!takesTouches) {
			box.disabled = true;
			return;
		}

		box.disabled = false;

		CustomTouch[] touches = CustomInput.touches;
		if (touches == null) {
			return;
		}

		// A new touch with the finger that the box still holds means that finger's end was
		// missed; the box lets go of it so the new touch counts.
		if (box.touchFingerId != null) {
			foreach (CustomTouch touch in touches) {
				if (touch.phase == TouchPhase.Began && touch.fingerId == box.touchFingerId) {
					box.disabled = true;
					box.disabled = false;
					break;
				}
			}
		}

		box.rect = rect;
		box.Update(touches);
	}

	/// <summary>
	/// rect grown by offset on every side (shrunk when offset is negative).
	/// </summary>
	protected static Rect Grow(Rect rect, TouchOffset offset) {
		float d = offset.offset;
		return new Rect(rect.xMin - d, rect.yMin - d, Math.Max(0f, rect.width + d * 2f), Math.Max(0f, rect.height + d * 2f));
	}

	/// <summary>
	/// A touch's position in world units, as TouchBox measures it.
	/// </summary>
	protected static Vector2 TouchWorldPosition(CustomTouch touch) {
		return Vector2.Scale(touch.position, TouchBox.orthoSize * 0.5f);
	}

	#endregion
}
