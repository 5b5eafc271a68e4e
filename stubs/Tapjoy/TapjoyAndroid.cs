// Stand-in for the Tapjoy Android plugin (TapjoyAndroid): an offer wall, not rebuilt. There is no
// offer server: the balance of tap points lives in memory and starts at 0, and no offer is ever
// completed. Requests are answered on the next frame through TapjoyAndroidManager's events.
// showOffers prints one line; the wall then covers the app as the real one does, so the app gets
// OnApplicationPause(true) on the next frame and OnApplicationPause(false) on the frame after,
// when the wall closes.
using System;

public static class TapjoyAndroid
{
	static int s_Balance;

	public static void init(string appId, string secretKey)
	{
	}

	public static void setUserId(string userId)
	{
	}

	public static void showOffers()
	{
		Console.WriteLine("[Tapjoy] offer wall shown");
		UnityEngine.Engine.Later(() =>
		{
			UnityEngine.Engine.SendApplicationPause(true);
			UnityEngine.Engine.Later(() => UnityEngine.Engine.SendApplicationPause(false));
		});
	}

	public static void getTapPoints()
	{
		UnityEngine.Engine.Later(() => TapjoyAndroidManager.RaiseGetUpdatePoints(s_Balance));
	}

	public static void spendTapPoints(int points)
	{
		UnityEngine.Engine.Later(() =>
		{
			if (points < 0 || points > s_Balance)
			{
				TapjoyAndroidManager.RaiseGetSpendPointsResponseFailed("Balance too low to spend " + points + " points.");
			}
			else
			{
				s_Balance -= points;
				TapjoyAndroidManager.RaiseGetSpendPointsResponse(s_Balance.ToString());
			}
		});
	}

	public static void actionComplete(string actionId)
	{
		Console.WriteLine("[Tapjoy] action complete " + actionId);
	}
}
