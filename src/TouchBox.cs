using System;
using UnityEngine;

/// <summary>
/// Tracks at most one finger at a time over a world-space rectangle and raises events for that
/// finger's phases.
/// </summary>
[System.Serializable]
public class TouchBox {
	public delegate void EventHandler(TouchBox sender, CustomTouch touch);
	
	protected Rect m_Rect;
	protected bool m_RectDirty = true;
	/// <summary>
	/// Shared by every TouchBox, so all boxes must use the same camera scale.
	/// </summary>
	protected static Vector2 m_HalfOrthoSize = Vector2.zero;
	protected static Vector2 m_OrthoSize = Vector2.zero;
	private int? m_TouchFingerId = null;
	protected bool m_Disabled = false;

	public event EventHandler onTouchBegan;
	public event EventHandler onTouchEnded;
	public event EventHandler onTouchStationaryInside;
	public event EventHandler onTouchMovedInside;
	public event EventHandler onTouchMovedInsideToOutside;
	public event EventHandler onTouchCanceled;

	public TouchBox(Rect r) {
		m_Rect = r;
	}

	public TouchBox() {
		m_Rect = new Rect(0f, 0f, 0f, 0f);
	}

	public Rect rect {
		set {
			// Marks dirty only on a real change.
			if (m_Rect != value) {
				m_Rect = value;
				m_RectDirty = true;
			}
		}

		get {
			return m_Rect;
		}
	}

	public int? touchFingerId {
		get {
			return m_TouchFingerId;
		}
	}

	public bool disabled {
		get {
			return m_Disabled;
		}

		set {
			if (m_Disabled != value) {
				m_Disabled = value;
				// Re-enabling forces a position recalc, and any touch held across a disable is
				// dropped.
				if (!m_Disabled) {
					// Recalc position in case it's moved
					m_RectDirty = true;
				}

				m_TouchFingerId = null;
			}
		}
	}

	/// <summary>
	/// Set before any Update; while zero, every touch scales to the origin.
	/// </summary>
	public static Vector2 orthoSize {
		set {
			m_OrthoSize = value;
			m_HalfOrthoSize = m_OrthoSize * 0.5f;
		}

		get {
			return m_OrthoSize;
		}
	}

	public void Update(CustomTouch touch) {
		CustomTouch[] touches = new CustomTouch[] { touch };
		Update(touches);
	}

	public void Update(CustomTouch[] touches) {
		if(m_Disabled) {
			return;
		}

		foreach (CustomTouch ctouch in touches) {
			// Get position in world space
			Vector2 position = Vector2.Scale(ctouch.position, m_HalfOrthoSize);

			if (ctouch.phase == TouchPhase.Began) { // called when touched
				// Ignore if there's already a touch in this touchBox
				if(m_TouchFingerId != null) {
					// The other touches of this frame, the tracked finger's among them, are still
					// read.
					continue;
				}

				// Compare the touch position with the button position.
				bool containsTouch = m_Rect.Contains(position);

				if (containsTouch) {
					m_TouchFingerId = ctouch.fingerId;
					TriggerEvent(onTouchBegan, ctouch);
					break;
				}

				break;
			} else if (ctouch.phase == TouchPhase.Stationary) { // called each motion step if touch is stationary
				// Only the locked finger produces events; other fingers are ignored.
				if(m_TouchFingerId != null && m_TouchFingerId == ctouch.fingerId) {
					bool containsTouch = m_Rect.Contains(position);

					if (containsTouch) {
						TriggerEvent(onTouchStationaryInside, ctouch);
					} else {
						// This shouldn't happen...
					}
				}
			} else if (ctouch.phase == TouchPhase.Moved) { // called each motion step (so long as touch is moving)
				if(m_TouchFingerId != null && m_TouchFingerId == ctouch.fingerId) {
					bool containsTouch = m_Rect.Contains(position);

					// Leaving the rect releases the lock, so no Ended event follows for this
					// touch.
					if (!containsTouch) {
						TriggerEvent(onTouchMovedInsideToOutside, ctouch);

						// Remove lock here since touch is neither starting in nor ending in the rect anymore
						m_TouchFingerId = null;
					} else {
						TriggerEvent(onTouchMovedInside, ctouch);
					}
				}
			} else if (ctouch.phase == TouchPhase.Ended) { // called once when touch lifted up
				if(m_TouchFingerId != null && m_TouchFingerId == ctouch.fingerId) {
					TriggerEvent(onTouchEnded, ctouch);
					m_TouchFingerId = null;
				}
			} else if (ctouch.phase == TouchPhase.Canceled) {
				if(m_TouchFingerId != null && m_TouchFingerId == ctouch.fingerId) {
					TriggerEvent(onTouchCanceled, ctouch);
					m_TouchFingerId = null;
				}
			}
		}

		// Log when the tracked touch is missing from this update
		if(m_TouchFingerId != null) {
			// The locked finger stays set even when it is absent, so the box keeps waiting for it.
			bool missed = true;

			foreach (CustomTouch ctouch in touches) {
				if(m_TouchFingerId != null && m_TouchFingerId == ctouch.fingerId) {
					// a touch matches this fingerId, so it's fine -- no missing touches
					missed = false;

					break;
				}
			}

			if(missed) {
				Debug.Log("missedEnd");
			}
		}

		m_RectDirty = false;
	}

	protected void TriggerEvent(EventHandler e, CustomTouch touch) {
		if (e != null) {
			e.Invoke(this, touch);
		}
	}
}
