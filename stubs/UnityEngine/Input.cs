// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode, Screen): the touches and
// keys the host sets for the next frame, and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape
	}

	public struct Touch
	{
		/// <summary>Engine-host helper: the host builds touches with this and hands them to Engine.SetTouches.</summary>
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime, int tapCount, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.deltaTime = deltaTime;
			this.tapCount = tapCount;
			this.phase = phase;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] pendingTouches = new Touch[0];
		internal static Touch[] currentTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> currentKeys = new HashSet<KeyCode>();

		public static int touchCount
		{
			get { return currentTouches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		/// <summary>True during the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return currentKeys.Contains(key);
		}

		internal static void BeginFrame()
		{
			currentTouches = pendingTouches;
			pendingTouches = new Touch[0];
			currentKeys.Clear();
			currentKeys.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			currentTouches = new Touch[0];
			currentKeys.Clear();
		}

		internal static void Reset()
		{
			pendingTouches = new Touch[0];
			pendingKeys.Clear();
			EndFrame();
		}
	}

	public static class Screen
	{
		internal static int widthValue = 640;
		internal static int heightValue = 960;

		public static int width
		{
			get { return widthValue; }
		}

		public static int height
		{
			get { return heightValue; }
		}

		/// <summary>A typical phone density (xhdpi).</summary>
		public static float dpi
		{
			get { return 320f; }
		}
	}
}
