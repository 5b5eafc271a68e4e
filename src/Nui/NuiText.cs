using UnityEngine;

/// <summary>
/// One line of text in the renderer's font. Its scale is the text size (1 = the font sheet's
/// size); its position is the top of the line, placed horizontally by its anchor.
/// </summary>
public class NuiText : NuiControl {
	protected string m_Text = string.Empty;

	public static NuiText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string text, float scale, Color colour) {
		return Create(name, renderer, localPosition, text, scale, colour, 0f);
	}

	public static NuiText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string text, float scale, Color colour, float depth) {
		NuiText nuiText = CreateControl<NuiText>(name, renderer, localPosition, depth);
		nuiText.m_Text = text;
		nuiText.m_Scale = new Vector2(scale, scale);
		nuiText.m_Colour = colour;
		return nuiText;
	}

	public string text {
		get {
			return m_Text;
		}

		set {
			m_Text = value;
		}
	}

	/// <summary>
	/// Width of text in world units: the sum of its glyph widths times scale. Zero without a
	/// font sheet.
	/// </summary>
	public static float TextWidth(string text, FontSheet fontSheet, float scale) {
		if (text == null || fontSheet == null) {
			return 0f;
		}

		float width = 0f;
		foreach (char c in text) {
			width += fontSheet.GetWidth(c);
		}

		return width * scale;
	}

	protected override Vector2 contentSize {
		get {
			FontSheet sheet = fontSheet;
			if (sheet == null) {
				return Vector2.zero;
			}

			return new Vector2(TextWidth(m_Text, sheet, 1f), sheet.lineHeight);
		}
	}

	protected override bool isTopAnchored {
		get {
			return true;
		}
	}

	public override string displayText {
		get {
			return m_Text;
		}
	}
}
