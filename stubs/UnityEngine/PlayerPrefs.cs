// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): key/value preferences kept in a plain text file
// "playerprefs.txt" under Application.persistentDataPath, one line per key: type TAB key TAB value
// (backslash, tab, CR and LF escaped). Loaded lazily, reloaded when the data path changes or after
// Engine.Reset; every Set writes the file through.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";

		sealed class Entry
		{
			public string type;   // "int", "float" or "string"
			public string value;
		}

		static Dictionary<string, Entry> entries;
		static string loadedFrom;

		internal static void Forget()
		{
			entries = null;
			loadedFrom = null;
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		static Dictionary<string, Entry> Entries
		{
			get
			{
				string path = FilePath;
				if (entries == null || loadedFrom != path)
				{
					entries = Load(path);
					loadedFrom = path;
				}
				return entries;
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			Entry e;
			int result;
			if (key != null && Entries.TryGetValue(key, out e) && e.type == "int" && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			Entry e;
			if (key != null && Entries.TryGetValue(key, out e) && e.type == "string")
			{
				return e.value;
			}
			return defaultValue;
		}

		public static bool HasKey(string key)
		{
			return key != null && Entries.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, "string", value ?? "");
		}

		/// <summary>
		/// Each Set has already written its change to the file, so this only writes the same
		/// entries again. In Unity, changes stay in memory until Save or a normal quit writes them.
		/// </summary>
		public static void Save()
		{
			Write(FilePath, Entries);
		}

		static void Set(string key, string type, string value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			Dictionary<string, Entry> all = Entries;
			all[key] = new Entry { type = type, value = value };
			Write(loadedFrom, all);
		}

		static Dictionary<string, Entry> Load(string path)
		{
			Dictionary<string, Entry> result = new Dictionary<string, Entry>();
			if (!File.Exists(path))
			{
				return result;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				result[Unescape(parts[1])] = new Entry { type = parts[0], value = Unescape(parts[2]) };
			}
			return result;
		}

		static void Write(string path, Dictionary<string, Entry> all)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Entry> kv in all)
			{
				sb.Append(kv.Value.type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\t': sb.Append("\\t"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					switch (n)
					{
						case 't': sb.Append('\t'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						default: sb.Append(n); break;
					}
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
