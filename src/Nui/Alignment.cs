/*
 * Lists four alignments; FlushLeft is 0, so it is the default.
 */
namespace Nui {
	public enum Alignment {
		FlushLeft,
		Centered,
		FlushRight,
		Justified
	}
}
