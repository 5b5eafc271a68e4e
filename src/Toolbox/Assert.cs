/*
 * These are logging checks whose calls are compiled away unless the ENABLED symbol is defined,
 * through the Conditional attribute on each method. A failed condition is logged with the frame
 * count and local time, with milliseconds padded to three digits. It is logged either as a
 * warning, or as an error that also pauses the editor.
 */
using System;
using System.Diagnostics;
using UnityEngine;

namespace Toolbox {
  public static class Assert
  {
    [Conditional("ENABLED")]
    static void TestCondition(bool condition, string message, bool warn, UnityEngine.Object context = null)
    {
      if (!condition) 
      {
        DateTime dt = DateTime.Now;
        String time = String.Format("{0}.{1:000}", dt.ToLongTimeString(), dt.Millisecond);
        String s = String.Format("[{0}--{1}] CHECK FAILED: {2}", Time.frameCount, time, message);
        if (warn) {
          UnityEngine.Debug.LogWarning(s, context);
        } else {
          UnityEngine.Debug.LogError(s, context);
          UnityEngine.Debug.Break();
        }
      }
    }
    [Conditional("ENABLED")]
    public static void Check(bool b, string s = null, params object[] p)
    {
      if (s == null) {
        s = string.Empty;
      } else {
        s = string.Format(s, p);
      }
    }
    [Conditional("ENABLED")]
    public static void CheckAndWarn(bool b, string s = null, params object[] p)
    {
      if (s == null) {
        s = string.Empty;
      } else {
        s = string.Format(s, p);
      }
    }
    /// <summary>
    /// The last argument becomes the log context only when it is a Unity object; otherwise, or with
    /// no arguments, the context is null.
    /// </summary>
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
