// Stand-in for the Prime31 Play Game Services plugin (PlayGameServices): a sign-in service, not
// rebuilt. Signed out until authenticate is called; the sign-in completes on the next frame.
// showAchievements prints one line, and so does incrementAchievement, with the steps and the total
// that the achievement holds in this run.
using System;
using System.Collections.Generic;

public static class PlayGameServices
{
	static bool s_SignedIn;
	static readonly Dictionary<string, int> s_AchievementSteps = new Dictionary<string, int>();

	public static void authenticate()
	{
		UnityEngine.Engine.Later(() => s_SignedIn = true);
	}

	public static bool isSignedIn()
	{
		return s_SignedIn;
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		int before;
		s_AchievementSteps.TryGetValue(achievementId, out before);
		s_AchievementSteps[achievementId] = before + numSteps;
		Console.WriteLine("[PlayGameServices] achievement " + achievementId + " incremented by " + numSteps + " steps (" + before + " -> " + (before + numSteps) + ")");
	}

	public static void showAchievements()
	{
		Console.WriteLine(s_SignedIn ? "[PlayGameServices] achievements shown" : "[PlayGameServices] achievements not shown: not signed in");
	}
}
