using UnityEngine;
using Nui;

/// <summary>
/// A thumb that is dragged along a straight track. The slider's position is the middle of the
/// track, which runs length world units in its orientation (left to right, or bottom to top);
/// currentValue is the thumb's place on it, 0 at the start and 1 at the end. A drag that begins on
/// the thumb moves it with the finger and fires onValueChanged on each change.
/// </summary>
public class NuiSlider : NuiControl {
	public delegate void ValueChangedHandler(NuiSlider sender);

	public event ValueChangedHandler onValueChanged;

	protected Orientation m_Orientation = Orientation.Horizontal;
	protected float m_Length = 0f;
	protected string m_ThumbTexture = null;
	protected string m_ThumbDownTexture = null;
	protected float m_CurrentValue = 0f;
	protected TouchOffset m_TouchOffset = new TouchOffset(0f);
	protected TouchBox m_TouchBox = null;

	// The finger dragging the thumb, where it began (world units) and the value then.
	protected int? m_DragFingerId = null;
	protected Vector2 m_DragStart = Vector2.zero;
	protected float m_DragStartValue = 0f;

	/// <summary>
	/// thumbTexture is the thumb as it rests, thumbDownTexture while it is dragged.
	/// </summary>
	public static NuiSlider Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Orientation orientation, float length, string thumbTexture, string thumbDownTexture, float depth) {
		NuiSlider slider = CreateControl<NuiSlider>(name, renderer, localPosition, depth);
		slider.m_Orientation = orientation;
		slider.m_Length = length;
		slider.m_ThumbTexture = thumbTexture;
		slider.m_ThumbDownTexture = thumbDownTexture;

		slider.m_TouchBox = new TouchBox();
		slider.m_TouchBox.onTouchBegan += delegate(TouchBox box, CustomTouch touch) {
			slider.m_DragFingerId = touch.fingerId;
			slider.m_DragStart = TouchWorldPosition(touch);
			slider.m_DragStartValue = slider.m_CurrentValue;
		};
		return slider;
	}

	/// <summary>
	/// 0..1; setting it moves the thumb without firing onValueChanged.
	/// </summary>
	public float currentValue {
		get {
			return m_CurrentValue;
		}

		set {
			m_CurrentValue = Mathf.Clamp01(value);
		}
	}

	/// <summary>
	/// Grows (or, negative, shrinks) the thumb's touch rectangle.
	/// </summary>
	public TouchOffset touchOffset {
		set {
			m_TouchOffset = value;
		}
	}

	protected bool dragging {
		get {
			return m_DragFingerId != null;
		}
	}

	protected override Vector2 contentSize {
		get {
			return TextureSize(m_ThumbTexture);
		}
	}

	/// <summary>
	/// The thumb's rectangle.
	/// </summary>
	public override Rect worldRect {
		get {
			Rect rect = base.worldRect;
			float along = (m_CurrentValue - 0.5f) * m_Length;

			if (m_Orientation == Orientation.Horizontal) {
				return new Rect(rect.xMin + along, rect.yMin, rect.width, rect.height);
			}

			return new Rect(rect.xMin, rect.yMin + along, rect.width, rect.height);
		}
	}

	/// <summary>
	/// The thumb's texture.
	/// </summary>
	public override string textureName {
		get {
			return dragging
				? m_ThumbDownTexture
				: m_ThumbTexture;
		}
	}

	private void Update() {
		if (m_TouchBox == null) {
			return;
		}

		if (dragging && takesTouches) {
			UpdateDrag();
			return;
		}

		StopDrag();
		UpdateTouchBox(m_TouchBox, Grow(worldRect, m_TouchOffset));
	}

	private void UpdateDrag() {
		CustomTouch[] touches = CustomInput.touches;
		if (touches == null) {
			return;
		}

		foreach (CustomTouch touch in touches) {
			if (touch.fingerId != m_DragFingerId) {
				continue;
			}

			if (touch.phase == TouchPhase.Began) {
				// This finger's end was missed: the touch is a new one, which may not be on the
				// thumb.
				StopDrag();
				UpdateTouchBox(m_TouchBox, Grow(worldRect, m_TouchOffset));
				return;
			}

			if (touch.phase == TouchPhase.Canceled) {
				StopDrag();
				return;
			}

			Vector2 position = TouchWorldPosition(touch);
			float moved = m_Orientation == Orientation.Horizontal
				? position.x - m_DragStart.x
				: position.y - m_DragStart.y;

			if (m_Length > 0f) {
				SetValueFromDrag(m_DragStartValue + moved / m_Length);
			}

			if (touch.phase == TouchPhase.Ended) {
				StopDrag();
			}

			return;
		}
	}

	private void SetValueFromDrag(float value) {
		value = Mathf.Clamp01(value);
		if (value == m_CurrentValue) {
			return;
		}

		m_CurrentValue = value;
		if (onValueChanged != null) {
			onValueChanged(this);
		}
	}

	/// <summary>
	/// Ends the drag; the touch box lets go of the finger too.
	/// </summary>
	private void StopDrag() {
		if (m_DragFingerId == null) {
			return;
		}

		m_DragFingerId = null;
		m_TouchBox.disabled = true;
		m_TouchBox.disabled = false;
	}
}
