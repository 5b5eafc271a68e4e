using UnityEngine;

/// <summary>
/// Base of the game-service system that SocialGamingManager picks for the platform. The base does
/// nothing and reports the service as unavailable, so a platform without an override behaves as
/// if there were no service.
/// </summary>
public abstract class SocialGamingSystem : MonoBehaviour
{
	/// <summary>
	/// Main calls this once the manager has picked the system.
	/// </summary>
	public virtual void Init()
	{
	}

	/// <summary>
	/// True when the player can use the service now, for example to see the achievements.
	/// </summary>
	public virtual bool IsAvailable()
	{
		return false;
	}

	/// <summary>
	/// Reports how far, 0 to 100 per cent, the player is with an achievement, by the game's
	/// achievement id (for example "drq_ach_levelbeginning").
	/// </summary>
	public virtual void ReportAchievement(string achievementId, int percentComplete)
	{
	}

	/// <summary>
	/// Opens the service's own achievements view.
	/// </summary>
	public virtual void ShowAchievements()
	{
	}
}
