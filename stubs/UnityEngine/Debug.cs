// Stand-in for the Unity engine (UnityEngine.Debug): log messages go to the console (errors and warnings
// to stderr).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Format(message, null));
		}

		public static void Log(object message, Object context)
		{
			Console.WriteLine(Format(message, context));
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + Format(message, null));
		}

		public static void LogWarning(object message, Object context)
		{
			Console.Error.WriteLine("Warning: " + Format(message, context));
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + Format(message, null));
		}

		public static void LogError(object message, Object context)
		{
			Console.Error.WriteLine("Error: " + Format(message, context));
		}

		/// <summary>Pauses the editor; there is no editor, so it only notes the call.</summary>
		public static void Break()
		{
			Console.Error.WriteLine("Debug.Break");
		}

		internal static void LogExceptionInternal(Exception e)
		{
			Console.Error.WriteLine("Exception: " + e);
		}

		static string Format(object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			if (!ReferenceEquals(context, null))
			{
				text += " [" + context.name + "]";
			}
			return text;
		}
	}
}
