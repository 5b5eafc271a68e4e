/*
 * Two orientations; Horizontal is 0, so it is the default.
 */
namespace Nui {
	public enum Orientation {
		Horizontal, 
		Vertical
	}
}
