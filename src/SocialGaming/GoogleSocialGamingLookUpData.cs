using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The current value of each Google Play achievement, by the game's achievement id. Example sets
/// every value once per run from the start menu, and AndroidSocialGaming raises them as it sends
/// the rises to Google Play. Values are per cent, 0 to 100.
/// </summary>
public class GoogleSocialGamingLookUpData : MonoBehaviour
{
	private static GoogleSocialGamingLookUpData _instance;

	private Dictionary<string, int> _currentValues = new Dictionary<string, int>();

	public static GoogleSocialGamingLookUpData instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void SetAchievementCurrentValue(string achievementId, int value)
	{
		_currentValues[achievementId] = value;
	}

	/// <summary>
	/// 0 for an achievement that has no value yet.
	/// </summary>
	public int GetAchievementCurrentValue(string achievementId)
	{
		int value;

		if (_currentValues.TryGetValue(achievementId, out value) == false)
		{
			return 0;
		}

		return value;
	}
}
