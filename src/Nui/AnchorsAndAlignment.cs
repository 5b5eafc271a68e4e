/*
 * Declares horizontal and vertical anchors, each with Centre first as default 0.
 */
namespace Nui {
	public enum HorizontalAnchor {
		Centre,
		Left,
		Right
	}

	public enum VerticalAnchor {
		Centre,
		Bottom,
		Top
	}
}
