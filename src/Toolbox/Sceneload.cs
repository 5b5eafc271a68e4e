using System;
using System.Collections;
using UnityEngine;

namespace Toolbox {
  /// <summary>
  /// Methods to load scenes.
  /// </summary>
  public static class SceneLoad
  {
    /// <summary>
    /// AsyncOperation object (we don't have to handle this, it's just a status variable).
    /// </summary>
    private static AsyncOperation _asyncOperation = null;
    /// <summary>
    /// Callback for scene load.
    /// </summary>
    public static event Action<string> onSceneLoaded;
    /// <summary>
    /// Is a scene being loaded?
    /// </summary>
    public static bool isLoading { get { return _asyncOperation != null; } }
    /// <summary>
    /// Returns the percentage progress of the scene load (0 to 1).
    /// </summary>
    /// <value>The progress.</value>
    public static float progress { get { return (_asyncOperation == null) ? 0f : _asyncOperation.progress; } }
    /// <summary>
    /// Coroutine to load a scene on a temporary surrogate MonoBehaviour.
    /// </summary>
    /// <returns>The co-routine.</returns>
    /// <param name="scene">Scene name</param>
    /// <param name="go">Surrogate GameObject to do work with.</param>
    private static IEnumerator LoadCoroutine(string scene, GameObject go)
    {
      // Loads additively, so the current scene stays loaded.
      _asyncOperation = Application.LoadLevelAdditiveAsync (scene);
      yield return _asyncOperation;
      if (onSceneLoaded != null) {
        onSceneLoaded(scene);
      }
      // Cleared after onSceneLoaded runs, so handlers still see isLoading as true.
      _asyncOperation = null;
      GameObject.Destroy(go);
    }
    /// <summary>
    /// Begins the scene load (using LoadCoroutine).
    /// </summary>
    /// <param name="scene">Scene name</param>
    public static void BeginAsyncLoad(string scene)
    {
      // Requests made while a load is running are dropped without notice.
      if (_asyncOperation == null)
      {
        GameObject go = new GameObject("[Toolbox.SceneLoad.Proxy]");
        MonoBehaviour surrogate = go.AddComponent<Surrogate>();
        surrogate.StartCoroutine(LoadCoroutine(scene, go));
      }
    }
    /// <summary>
    /// Convenience method to yield a coroutine until scene load has completed.
    /// </summary>
    public static IEnumerator WaitForLoadToFinish()
    {
      while (_asyncOperation != null)
      {
        yield return null;
      }
    }
  }
}
