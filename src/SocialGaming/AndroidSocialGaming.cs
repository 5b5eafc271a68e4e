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
	/// Progress is recorded in GoogleSocialGamingLookUpData, and only when it has gone up, since a
	/// game service never takes an achievement back.
	/// </summary>
	public override void ReportAchievement(string achievementId, int percentComplete)
	{
		GoogleSocialGamingLookUpData data = GoogleSocialGamingLookUpData.instance;

		if (data != null && percentComplete > data.GetAchievementCurrentValue(achievementId))
		{
			data.SetAchievementCurrentValue(achievementId, percentComplete);
		}
	}

	public override void ShowAchievements()
	{
		PlayGameServices.showAchievements();
	}
}
