// Stand-in for the Unity engine (UnityEngine.GUI, GUISkin, GUIStyle, GUIStyleState, TextAnchor): immediate
// mode GUI calls are accepted and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperCenter = 1
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		readonly GUIStyleState normalState = new GUIStyleState();

		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }

		public GUIStyleState normal
		{
			get { return normalState; }
		}
	}

	public sealed class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>The style of that name (created blank on first request).</summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName ?? "", out style))
			{
				style = new GUIStyle();
				styles[styleName ?? ""] = style;
			}
			return style;
		}
	}

	public static class GUI
	{
		static GUISkin skinValue;

		public static GUISkin skin
		{
			get
			{
				if (skinValue == null)
				{
					skinValue = new GUISkin();
				}
				return skinValue;
			}
		}

		internal static void Reset()
		{
			skinValue = null;
		}

		public static void Box(Rect position, string text)
		{
		}

		public static void Box(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}
