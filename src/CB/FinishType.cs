/*
 * Defines two finish outcomes, Close and Click, valued 0 and 1.
 */
namespace CB
{
	public enum FinishType
	{
		Close,
		Click,
	};
}
