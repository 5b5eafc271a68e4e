namespace Nui {
	/// <summary>
	/// How far a control's touch rectangle reaches beyond its drawn rectangle, on every side, in
	/// world units. A negative offset shrinks the rectangle.
	/// </summary>
	public struct TouchOffset {
		public readonly float offset;

		public TouchOffset(float offset) {
			this.offset = offset;
		}
	}
}
