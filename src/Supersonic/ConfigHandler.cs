using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Supersonic
{
/// <summary>
/// Holds the game's tuning values from the config file (config or config_B), keyed by name.
/// Each row is "key TAB value"; lines starting with "//" are comments and rows with fewer than
/// two cells are ignored. Keys are matched exactly, and the first row for a key wins.
/// </summary>
public static class ConfigHandler
{
	static Dictionary<string, string>	m_Dictionary = null;

	/// <summary>
	/// Becomes true once Init has read a config text.
	/// </summary>
	public static bool isReady
	{
		get
		{
			return m_Dictionary != null;
		}
	}

	/// <summary>
	/// Reads the config text, replacing any values read before. A null text gives an empty
	/// config, so every GetInt returns its default.
	/// </summary>
	public static void Init(string configText)
	{
		var dictionary = new Dictionary<string, string>();

		if (configText == null)
		{
			Debug.LogWarning("ConfigHandler: no config text");
			configText = string.Empty;
		}

		string[] lines = TextUtils.Lines(configText);
		foreach (var line in lines)
		{
			if (line.StartsWith("//") == true)
			{
				continue;
			}

			// Blank cells are dropped, as in the other tables, so "key TAB TAB value" still reads.
			var parts = line.Split(new char[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length > 1 && dictionary.ContainsKey(parts[0]) == false)
			{
				dictionary.Add(parts[0], parts[1].Trim());
			}
		}

		m_Dictionary = dictionary;
	}

	public static IEnumerator WaitUntilReady()
	{
		while (isReady == false)
		{
			yield return null;
		}
	}

	/// <summary>
	/// A missing key or a value that is not a whole number gives 0.
	/// </summary>
	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	/// <summary>
	/// A missing key or a value that is not a whole number gives defaultValue.
	/// </summary>
	public static int GetInt(string key, int defaultValue)
	{
		string text = GetString(key);
		int value;

		if (text == null || int.TryParse(text, out value) == false)
		{
			Debug.LogWarning("ConfigHandler: no whole number for " + key);
			return defaultValue;
		}

		return value;
	}

	/// <summary>
	/// Returns the value as written, or null when the key is missing or Init has not run.
	/// </summary>
	public static string GetString(string key)
	{
		string text;

		if (m_Dictionary == null || m_Dictionary.TryGetValue(key, out text) == false)
		{
			return null;
		}

		return text;
	}
}
}
