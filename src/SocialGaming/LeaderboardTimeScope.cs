/*
 * Three leaderboard time ranges: today, a week, or all time.
 */
namespace SocialGaming
{
	public enum LeaderboardTimeScope {Today, Week, AllTime }
}
