using UnityEngine;

/// <summary>
/// An invisible rectangle that reports the phases of the touch that began in it, while that touch
/// stays in it. Hidden, locked or disabled, it takes no touch.
/// </summary>
public class NuiTouchArea : NuiControl {
	public delegate void TouchHandler(NuiTouchArea sender, CustomTouch touch);

	public event TouchHandler onTouchBegan;
	public event TouchHandler onTouchMoved;
	public event TouchHandler onTouchNotMoved;
	public event TouchHandler onTouchEnded;

	protected Vector2 m_Size = Vector2.zero;
	protected TouchBox m_TouchBox = null;

	/// <summary>
	/// size is in world units, centred on the position.
	/// </summary>
	public static NuiTouchArea Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Vector2 size) {
		NuiTouchArea area = CreateControl<NuiTouchArea>(name, renderer, localPosition, 0f);
		area.m_Size = size;

		area.m_TouchBox = new TouchBox();
		area.m_TouchBox.onTouchBegan += delegate(TouchBox box, CustomTouch touch) {
			area.Trigger(area.onTouchBegan, touch);
		};
		area.m_TouchBox.onTouchMovedInside += delegate(TouchBox box, CustomTouch touch) {
			area.Trigger(area.onTouchMoved, touch);
		};
		area.m_TouchBox.onTouchStationaryInside += delegate(TouchBox box, CustomTouch touch) {
			area.Trigger(area.onTouchNotMoved, touch);
		};
		area.m_TouchBox.onTouchEnded += delegate(TouchBox box, CustomTouch touch) {
			area.Trigger(area.onTouchEnded, touch);
		};
		return area;
	}

	protected override Vector2 contentSize {
		get {
			return m_Size;
		}
	}

	private void Update() {
		if (m_TouchBox != null) {
			UpdateTouchBox(m_TouchBox, worldRect);
		}
	}

	private void Trigger(TouchHandler handler, CustomTouch touch) {
		if (handler != null) {
			handler(this, touch);
		}
	}
}
