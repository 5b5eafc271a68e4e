using System;
using System.Diagnostics;
using UnityEngine;

namespace Toolbox {
  /// <summary>
  /// Logging methods.
  /// </summary>
  public static class Log
  {
    /// <summary>
    /// Writes an info message to the output log, accepts a reference object for the last parameter.
    /// </summary>
    /// <param name="s">Message.</param>
    /// <param name="p">Parameter list.</param>
    [Conditional("ENABLED")]
    public static void Info(object s, params object[] p)
    {
      // Only a string given parameters is formatted with p; any other object is logged with
      // ToString and p is ignored except for a context object.
      if (s is string && p.Length > 0) {
        s = string.Format(s as string, p);
      }
      UnityEngine.Debug.Log(FormatString(s), ObjectFromLastParam(p));
    }
    /// <summary>
    /// Writes a warning message to the output log, accepts a reference object for the last parameter.
    /// </summary>
    /// <param name="s">Message.</param>
    /// <param name="p">Parameter list.</param>
    [Conditional("ENABLED")]
    public static void Warning(object s, params object[] p)
    {
      if (s is string && p.Length > 0) {
        s = string.Format(s as string, p);
      }
      UnityEngine.Debug.LogWarning(FormatString(s), ObjectFromLastParam(p));
    }
    /// <summary>
    /// Writes an error message to the output log, accepts a reference object for the last parameter.
    /// </summary>
    /// <param name="s">Message.</param>
    /// <param name="p">Parameter list.</param>
    [Conditional("ENABLED")]
    public static void Error(object s, params object[] p)
    {
      if (s is string && p.Length > 0) {
        s = string.Format(s as string, p);
      }
      UnityEngine.Debug.LogError(FormatString(s), ObjectFromLastParam(p));
    }
    /// <summary>
    /// Formats the string to embed the frame count in the beginning of the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="s">Message.</param>
    private static string FormatString(object s)
    {
      DateTime dt = DateTime.Now;
      String time = String.Format("{0}.{1:000}", dt.ToLongTimeString(), dt.Millisecond);
      // For example, frame 120 at 10:15:03 and 45 ms is logged as "[120--10:15:03.045] message",
      // with the time in the device's culture.
      return String.Format("[{0}--{1}] {2}", Time.frameCount, time, s);
    }
    /// <summary>
    /// Casts the last parameter of the method to Object, if it's not null, this is passed
    /// to _Debug.Log_ and the message gets highlighted on the console log. 
    /// </summary>
    /// <returns>The object from last parameter.</returns>
    /// <param name="p">Parameter list.</param>
    static UnityEngine.Object ObjectFromLastParam(params object[] p)
    {
      UnityEngine.Object obj = null;
      if (p.Length > 0) {
        obj = p[p.Length-1] as UnityEngine.Object;
      }
      return obj;
    }
  }
}
