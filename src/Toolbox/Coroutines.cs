using System;
using System.Collections;
using UnityEngine;

namespace Toolbox {
  /// <summary>
  /// Static class providing useful co-routines.
  /// </summary>
  public static class Coroutines
  {
    /// <summary>
    /// Surrogate MonoBehaviour to coroutine on by default.
    /// </summary>
    private static MonoBehaviour _surrogate;
    /// <summary>
    /// Static constructor: create surrogate as needed.
    /// </summary>
    static Coroutines()
    {
      // The static constructor runs on first use of the class, so that first use must come from
      // Unity's main thread.
      var go = new GameObject("[Toolbox.Coroutines.Surrogate]");
      _surrogate = go.AddComponent<Surrogate>();
    }
    /// <summary>
    /// Returns the surrogate MonoBehaviour object.
    /// </summary>
    public static MonoBehaviour surrogate
    {
      get { return _surrogate; }
    }
    /// <summary>
    /// A co-routine that waits for seconds by updating deltaTime until seconds has elapsed.
    /// </summary>
    /// <param name="seconds">Seconds.</param>
    /// <param name="deltaTime">Delta time.</param>
    public static IEnumerator WaitForSeconds(float seconds, Func<float> deltaTime = null)
    {
      float time = seconds;
      // A zero or negative duration ends at once with no frame yielded, and the count is decreased
      // only after a frame has passed.
      while (time > 0)
      {
        yield return null;
        // A custom deltaTime allows, for example, unscaled time so that the wait still runs while
        // timeScale is 0.
        time -= (deltaTime == null) ? Time.deltaTime : deltaTime();
      }
    }
    /// <summary>
    /// A co-routine that waits for seconds by updating deltaTime until seconds has elapsed, it then calls an action.
    /// </summary>
    /// <param name="seconds">Seconds.</param>
    /// <param name="action">Action.</param>
    /// <param name="deltaTime">Delta time.</param>
    public static IEnumerator WaitForSecondsThenDoAction(float seconds, Action action, Func<float> deltaTime = null)
    {
      float time = seconds;
      while (time > 0)
      {
        yield return null;
        time -= (deltaTime == null) ? Time.deltaTime : deltaTime();
      }
      action();
    }
    /// <summary>
    /// A co-routine that waits for a number of frames, it then calls an action.
    /// </summary>
    /// <param name="frames">Frames.</param>
    /// <param name="action">Action.</param>
    public static IEnumerator WaitForFramesThenDoAction(uint frames, Action action)
    {
      // frames is a uint, so 0 runs the action at once with no yield.
      while (frames > 0)
      {
        yield return null;
        frames -= 1;
      }
      action();
    }
    /// <summary>
    /// A co-routine that runs coroutine on surrogate (or the static surrogate when none is given),
    /// waits for it to finish and then calls action.
    /// </summary>
    /// <returns>The coroutine then do action.</returns>
    /// <param name="coroutine">Coroutine.</param>
    /// <param name="action">Action.</param>
    public static IEnumerator WaitForCoroutineThenDoAction(MonoBehaviour surrogate, IEnumerator coroutine, Action action)
    {
      if (null == surrogate)
      {
        // The static surrogate is used when none is given, so the inner coroutine outlives the
        // caller's object.
        surrogate = _surrogate;
      }
      yield return surrogate.StartCoroutine(coroutine);
      action();
    }
    /// <summary>
    /// A co-routine that repeats repeatingAction lerped between 0 and 1 for duration seconds.
    /// </summary>
    /// <returns>The action for duration.</returns>
    /// <param name="duration">Duration.</param>
    /// <param name="repeatingAction">Repeating action.</param>
    /// <param name="deltaTime">Delta time.</param>
    public static IEnumerator RepeatActionForDuration(float duration, Action<float> repeatingAction, Func<float> deltaTime = null)
    {
      float time = 0f;
      // Calls with 0 first and then with t clamped to 1 at the end; for example duration 0.5 and
      // steps of 0.2 give 0, 0.4, 0.8, 1.
      repeatingAction(0f);
      yield return null;
      while (time < duration)
      {
        time += (deltaTime == null) ? Time.deltaTime : deltaTime();
        // With duration 0 the loop never runs, so only 0 is reported.
        float t = Mathf.Clamp01(time/duration);
        repeatingAction(t);
        yield return null;
      }
    }
    /// <summary>
    /// A co-routine that repeats repeatingAction lerped between 0 and 1 for duration and then executes finalAction.
    /// </summary>
    /// <param name="duration">Duration</param>
    /// <param name="repeatingAction">Repeating action.</param>
    /// <param name="finalAction">Final action.</param>
    /// <param name="deltaTime">Delta time.</param>
    public static IEnumerator RepeatActionForDurationThenDoAction(float duration,
      Action<float> repeatingAction, Action finalAction, Func<float> deltaTime = null)
    {
      IEnumerator coroutine = RepeatActionForDuration(duration, repeatingAction, deltaTime);
      // Yields are forwarded by hand so that finalAction runs on the same object once the inner
      // loop ends.
      while (coroutine.MoveNext())
      {
        yield return coroutine.Current;
      }
      finalAction();
    }
    /// <summary>
    /// A co-routine that unloads unused assets. Yields to this coroutine if you are changing levels to prevent 
    /// collisions on Unity's asynchronous asset handling.
    /// </summary>
    public static IEnumerator UnloadUnusedAssets()
    {
      AsyncOperation op = Resources.UnloadUnusedAssets();
      // Waits by polling the operation rather than yielding it, one frame at a time.
      while (!op.isDone) {
        yield return null;
      }
    }
  }
  /// <summary>
  /// The MonoBehaviour that surrogate objects carry to run co-routines on, since the bare
  /// MonoBehaviour cannot be added to an object.
  /// </summary>
  public class Surrogate : MonoBehaviour
  {
  }
}
