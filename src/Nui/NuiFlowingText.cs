using System.Collections.Generic;
using UnityEngine;
using Nui;

/// <summary>
/// Text in the renderer's font, word-wrapped to a width in world units. Lines break at spaces and
/// at '\n'; a word wider than the width gets a line of its own. Its scale is the text size; its
/// position is the top of the first line, placed horizontally by its anchor.
/// </summary>
public class NuiFlowingText : NuiControl {
	protected string m_Text = string.Empty;
	protected float m_Width = 0f;
	protected Alignment m_Alignment = Alignment.FlushLeft;
	protected float m_LineSpacingScale = 1f;

	public static NuiFlowingText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, float width, string text, float scale, Color colour, float depth) {
		NuiFlowingText flowingText = CreateControl<NuiFlowingText>(name, renderer, localPosition, depth);
		flowingText.m_Width = width;
		flowingText.m_Text = text;
		flowingText.m_Scale = new Vector2(scale, scale);
		flowingText.m_Colour = colour;
		return flowingText;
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
	/// The widest a line may be, in world units (after scaling).
	/// </summary>
	public float width {
		set {
			m_Width = value;
		}
	}

	/// <summary>
	/// How each line sits within the width. Drawing only.
	/// </summary>
	public Alignment alignment {
		set {
			m_Alignment = value;
		}
	}

	/// <summary>
	/// Line pitch as a fraction of the font's line height.
	/// </summary>
	public float lineSpacingScale {
		set {
			m_LineSpacingScale = value;
		}
	}

	/// <summary>
	/// The text broken into lines no wider than the width at the current scale.
	/// </summary>
	protected List<string> WrapLines() {
		List<string> lines = new List<string>();
		if (string.IsNullOrEmpty(m_Text)) {
			return lines;
		}

		FontSheet sheet = fontSheet;
		float scale = m_Scale.x;

		string[] paragraphs = m_Text.Replace("\r", string.Empty).Split('\n');
		foreach (string paragraph in paragraphs) {
			string line = string.Empty;

			foreach (string word in paragraph.Split(' ')) {
				if (word.Length == 0) {
					continue;
				}

				string longer = line.Length == 0
					? word
					: line + " " + word;

				if (line.Length > 0 && NuiText.TextWidth(longer, sheet, scale) > m_Width) {
					lines.Add(line);
					line = word;
				} else {
					line = longer;
				}
			}

			lines.Add(line);
		}

		return lines;
	}

	protected override Vector2 contentSize {
		get {
			FontSheet sheet = fontSheet;
			if (sheet == null) {
				return Vector2.zero;
			}

			List<string> lines = WrapLines();
			if (lines.Count == 0) {
				return Vector2.zero;
			}

			float widest = 0f;
			foreach (string line in lines) {
				widest = System.Math.Max(widest, NuiText.TextWidth(line, sheet, 1f));
			}

			float height = sheet.lineHeight * (1f + (lines.Count - 1) * m_LineSpacingScale);
			return new Vector2(widest, height);
		}
	}

	protected override bool isTopAnchored {
		get {
			return true;
		}
	}

	/// <summary>
	/// The wrapped lines joined with '\n'.
	/// </summary>
	public override string displayText {
		get {
			return string.Join("\n", WrapLines().ToArray());
		}
	}
}
