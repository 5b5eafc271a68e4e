using UnityEngine;

/// <summary>
/// Google Play game services on Android, through the PlayGameServices plugin. The player signs in
/// from the map's sign-in button, so Init does not sign in.
/// </summary>
public class AndroidSocialGaming : SocialGamingSystem
{
	public override bool IsAvailable()
	{
		return PlayGameServices.isSignedIn();
	}

	/// <summary>
	/// Each achievement is incremental, of 100 steps: while the player is signed in, the rise since
	/// the value held in GoogleSocialGamingLookUpData is sent, and only when progress has gone up,
	/// since a game service never takes an achievement back; the held value then becomes the new
	/// one. Signed out, nothing is sent and the held value stays, so a later report sends the rise.
	/// </summary>
	public override void ReportAchievement(string achievementId, int percentComplete)
	{
		GoogleSocialGamingLookUpData data = GoogleSocialGamingLookUpData.instance;

		if (data != null && IsAvailable() && percentComplete > data.GetAchievementCurrentValue(achievementId))
		{
			PlayGameServices.incrementAchievement(achievementId, percentComplete - data.GetAchievementCurrentValue(achievementId));
			data.SetAchievementCurrentValue(achievementId, percentComplete);
		}
	}

	public override void ShowAchievements()
	{
		PlayGameServices.showAchievements();
	}
}
