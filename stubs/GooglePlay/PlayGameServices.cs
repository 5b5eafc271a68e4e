// Stand-in for the Prime31 Play Game Services plugin (PlayGameServices): a sign-in service, not
// rebuilt. Signed out until authenticate is called; the sign-in completes on the next frame.
// showAchievements prints one line.
using System;

public static class PlayGameServices
{
	static bool s_SignedIn;

	public static void authenticate()
	{
		UnityEngine.Engine.Later(() => s_SignedIn = true);
	}

	public static bool isSignedIn()
	{
		return s_SignedIn;
	}

	public static void showAchievements()
	{
		Console.WriteLine(s_SignedIn ? "[PlayGameServices] achievements shown" : "[PlayGameServices] achievements not shown: not signed in");
	}
}
