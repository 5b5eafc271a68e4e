// Stand-in for the Tapjoy Android plugin (TapjoyAndroidManager): the events through which the
// plugin answers, raised by the stand-in TapjoyAndroid. earnedTapPointsEvent and
// getUpdatePointsFailedEvent are never raised (no offer is completed; the balance is always known).
using System;

public static class TapjoyAndroidManager
{
	public static event Action<int> getUpdatePointsEvent;
	public static event Action<string> getUpdatePointsFailedEvent;
	public static event Action<string> getSpendPointsResponseEvent;
	public static event Action<string> getSpendPointsResponseFailedEvent;
	public static event Action<string> earnedTapPointsEvent;

	internal static void RaiseGetUpdatePoints(int total)
	{
		if (getUpdatePointsEvent != null)
		{
			getUpdatePointsEvent(total);
		}
	}

	internal static void RaiseGetSpendPointsResponse(string total)
	{
		if (getSpendPointsResponseEvent != null)
		{
			getSpendPointsResponseEvent(total);
		}
	}

	internal static void RaiseGetSpendPointsResponseFailed(string error)
	{
		if (getSpendPointsResponseFailedEvent != null)
		{
			getSpendPointsResponseFailedEvent(error);
		}
	}
}
