// Stand-in for the Unity engine (UnityEngine.Application, AsyncOperation, SystemInfo): the data path,
// quitting (the host ends the run), additive scene loading through the engine host's scene builders,
// and the device id.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Env var UNITY_PERSISTENT_DATA_PATH, default "&lt;current dir&gt;/persistent"; created when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				}
				path = Path.GetFullPath(path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The app is closed, as on a device: the host runs no more frames, then pauses it and writes the prefs.</summary>
		public static void Quit()
		{
			Engine.HasQuit = true;
		}

		/// <summary>Only held; the host decides the frame pacing.</summary>
		public static int targetFrameRate { get; set; }

		/// <summary>
		/// Runs the registered builder of the scene during the next frame (Later phase), without destroying
		/// anything; the operation is done once the builder ran. Unknown name: an error and a done operation.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Engine.LoadSceneAdditiveAsync(levelName);
		}
	}

	public class YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1f : 0f; }
		}
	}

	public static class SystemInfo
	{
		static string id;

		/// <summary>32 hex digits derived from the machine name (stable on one machine).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
				{
					byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName));
					id = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return id;
			}
		}
	}
}
