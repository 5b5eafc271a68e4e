// Stand-in for the Unity engine (UnityEngine.Time): simulated time, advanced only by the frames the host runs.
namespace UnityEngine
{
	public static class Time
	{
		internal static float deltaTimeValue;
		internal static double timeSum;   // summed in double so that many frames add up without drift
		internal static int frameCountValue;

		/// <summary>The duration of the current frame.</summary>
		public static float deltaTime
		{
			get { return deltaTimeValue; }
		}

		/// <summary>The sum of the frame times run so far.</summary>
		public static float time
		{
			get { return (float)timeSum; }
		}

		/// <summary>The number of the current frame (1 during the first frame run; 0 before any frame).</summary>
		public static int frameCount
		{
			get { return frameCountValue; }
		}

		/// <summary>Simulated as well: equals time.</summary>
		public static float realtimeSinceStartup
		{
			get { return time; }
		}
	}
}
