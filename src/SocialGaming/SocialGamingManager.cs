using UnityEngine;

/// <summary>
/// Sets up the game service (achievements) for the running platform.
/// </summary>
public class SocialGamingManager : MonoBehaviour
{
	private static SocialGamingSystem _system;

	/// <summary>
	/// Null until Start has run; Main waits for it and then calls Init.
	/// </summary>
	public static SocialGamingSystem system
	{
		get
		{
			return _system;
		}
	}

	// Running in Start means every other object has woken. The Android build uses Google Play.
	void Start()
	{
		_system = gameObject.AddComponent<AndroidSocialGaming>();
	}
}
