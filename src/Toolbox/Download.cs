using System;
using System.Collections;
using UnityEngine;

namespace Toolbox {
  /// <summary>
  /// Download methods.
  /// </summary>
  public static class Download
  {
    /// <summary>
    /// Only one download is tracked at a time; a non-null value means busy.
    /// </summary>
    private static WWW _www;
    /// <summary>
    /// Callback for root classes passes to global action.
    /// </summary>
    /// <param name="success"></param>
    /// <param name="www"></param>
    /// <param name="context"></param>
    [Obsolete("Do not use. Please see Alex.", true)]
    public static Action<bool, WWW, object> onDownloadFinished = null;
    /// <summary>
    /// Is a download in progress?
    /// </summary>
    public static bool isDownloading { get { return _www != null; } }
    /// <summary>
    /// Returns the percentage progress of the download (0 to 1).
    /// </summary>
    /// <value>The progress.</value>
    public static float progress { get { return (_www == null) ? 0f : _www.progress; } }
    /// <summary>
    /// Downloads the co-routine (which is wrapped on a temporary surrogate GameObject).
    /// </summary>
    /// <returns>The co-routine.</returns>
    /// <param name="url">URL.</param>
    /// <param name="timeOut">Time out duration.</param>
    /// <param name="context">Context object, passed into callback.</param>
    /// <param name="action">Callback action.</param>
    /// <param name="go">Surrogate GameObject to do work with.</param>
    private static IEnumerator DownloadCoroutine(string url, float timeOut, object context, Action<bool, WWW, object> action, GameObject go)
    {
      _www = new WWW (url);
      float startTime = Time.realtimeSinceStartup;
      while (!_www.isDone) 
      {
        // A timeout of 0 or less means wait with no limit; the limit counts real time, so it keeps
        // running while timeScale is 0.
        if (timeOut > 0)
        {
          float duration = Time.realtimeSinceStartup - startTime;
          if (duration > timeOut)
          {
            _www.Dispose();
            _www = null;
            break;
          }
        }
        yield return null;
      }
      if (_www != null)
      {
        // Success means only that WWW reported no error; the status and body are not checked.
        bool success = (_www.error == null);
        if (action != null)
        {
          action(success, _www, context);
        }
        // Cleared after the callback, so isDownloading is still true while the callback runs.
        _www = null;
      }
      else 
      {
        if (action != null)
        {
          action(false, null, context);
        }
      }
      // The proxy object is destroyed in both cases, which ends the coroutine it hosted.
      GameObject.Destroy(go);
    }
    /// <summary>
    /// Downloads the asset according to url string provided with a timeout, it also creates a temporary
    /// surrogate GameObject and co-routines off of that with Toolbox.DownloadCoroutine.
    /// </summary>
    /// <returns>The download.</returns>
    /// <param name="url">URL.</param>
    /// <param name="timeOut">Time out duration</param>
    /// <param name="context">Context object, passed into callback.</param>
    /// <param name="action">Callback action.</param>
    public static void BeginDownload(string url, float timeOut, object context = null, Action<bool, WWW, object> action = null)
    {
      // Any call while a download is in progress is dropped with no callback.
      if (_www == null)
      {
        GameObject go = new GameObject("[Toolbox.Download.Proxy]");
        MonoBehaviour surrogate = go.AddComponent<Surrogate>();
        surrogate.StartCoroutine(DownloadCoroutine(url, timeOut, context, action, go));
      }
    }
    /// <summary>
    /// Convenience method to yield a coroutine until download has completed (or there is a timeout).
    /// </summary>
    /// <returns>The to finish.</returns>
    public static IEnumerator WaitForDownloadToFinish()
    {
      while (_www != null)
      {
        yield return null;
      }
    }
  }
}
