// Stand-in for the Unity engine (UnityEngine.Resources): loads TextAssets from the Resources folder (env var
// UNITY_RESOURCES_PATH, default "<AppContext.BaseDirectory>/Resources"); materials and textures are blank
// placeholders because no art is shipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void Reset()
		{
			cache.Clear();
		}

		internal static string Root
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(AppContext.BaseDirectory, "Resources");
				}
				return Path.GetFullPath(path);
			}
		}

		/// <summary>
		/// A TextAsset from the file whose name without extension is the last part of path (path may hold
		/// '/' subfolders); null if there is none. Material and Texture: a blank placeholder named
		/// path. Other types: null. The same path and type give the same object until UnloadAsset.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null || systemTypeInstance == null)
			{
				return null;
			}
			string key = systemTypeInstance.FullName + "|" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && !Object.IsNullLike(found))
			{
				return found;
			}
			found = LoadNew(path, systemTypeInstance);
			if (!ReferenceEquals(found, null))
			{
				cache[key] = found;
			}
			return found;
		}

		static Object LoadNew(string path, Type type)
		{
			string leaf = path.Replace('\\', '/');
			int slash = leaf.LastIndexOf('/');
			string name = slash >= 0 ? leaf.Substring(slash + 1) : leaf;
			if (type == typeof(Material))
			{
				return new Material { name = name };
			}
			if (type == typeof(Texture))
			{
				return new Texture { name = name };
			}
			if (type.IsAssignableFrom(typeof(TextAsset)) && type != typeof(object))
			{
				string file = FindFile(leaf);
				if (file == null)
				{
					return null;
				}
				return new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = name };
			}
			return null;
		}

		static string FindFile(string path)
		{
			string dir = Root;
			string leaf = path;
			int slash = path.LastIndexOf('/');
			if (slash >= 0)
			{
				dir = Path.Combine(dir, path.Substring(0, slash));
				leaf = path.Substring(slash + 1);
			}
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (Path.GetFileNameWithoutExtension(f) == leaf && Path.GetExtension(f) != ".meta")
				{
					return f;
				}
			}
			return null;
		}

		/// <summary>Drops the asset from the load cache.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, Object> kv in cache)
			{
				if (ReferenceEquals(kv.Value, assetToUnload))
				{
					keys.Add(kv.Key);
				}
			}
			foreach (string k in keys)
			{
				cache.Remove(k);
			}
		}

		/// <summary>Nothing to free; returns a done operation.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { done = true };
		}
	}
}
