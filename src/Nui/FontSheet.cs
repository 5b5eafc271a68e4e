using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Glyph widths and line height of a font, in font pixels at scale 1 (one font pixel is one world
/// unit). The description is plain text, one entry per line, cells separated by TABs:
///   lineHeight	N
///   char	CODE	WIDTH	(CODE is the character's decimal code, e.g. 65 for 'A')
/// Empty lines, lines starting with // and unknown entries are skipped. A character that is not
/// listed is as wide as half the line height.
/// </summary>
public class FontSheet {
	protected float m_LineHeight = 0f;
	protected Dictionary<char, float> m_Widths = new Dictionary<char, float>();

	public FontSheet(string text) {
		if (text == null) {
			return;
		}

		foreach (string line in Supersonic.TextUtils.Lines(text)) {
			if (line.StartsWith("//")) {
				continue;
			}

			string[] cells = line.Split('\t');
			float value;

			if (cells.Length >= 2 && cells[0] == "lineHeight") {
				if (float.TryParse(cells[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
					m_LineHeight = value;
				}
			} else if (cells.Length >= 3 && cells[0] == "char") {
				int code;
				if (int.TryParse(cells[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out code)
					&& code >= char.MinValue && code <= char.MaxValue
					&& float.TryParse(cells[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
					// A later entry for the same character wins.
					m_Widths[(char)code] = value;
				}
			}
		}
	}

	/// <summary>
	/// Distance between the tops of two lines at scale 1.
	/// </summary>
	public float lineHeight {
		get {
			return m_LineHeight;
		}
	}

	/// <summary>
	/// Advance width of one character at scale 1.
	/// </summary>
	public float GetWidth(char c) {
		float width;
		if (m_Widths.TryGetValue(c, out width)) {
			return width;
		}

		return m_LineHeight * 0.5f;
	}
}
