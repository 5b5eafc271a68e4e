using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// TJ manager to initialize and interface with 3rd party TJ.
/// </summary>
public class TJManager : MonoBehaviour
{
  /// <summary>
  /// Configuration object for Tapjoy settings.
  /// </summary>
  [Serializable]
  public class Config
  {
    /// <summary>
    /// Is TJ disabled on this platform; overrides default TJSystem (e.g. iOSTJ and AndroidTJ).
    /// </summary>
    public bool disabled;
    /// <summary>
    /// Application identifier.
    /// </summary>
    public string appId;
    /// <summary>
    /// The application secret key from the app page on TJ.
    /// </summary>
    public string appSecretKey;
    /// <summary>
    /// Show default iOS alert when notifying user of total currency awarded.
    /// </summary>
    public bool showDefaultAlert = true;
    /// <summary>
    /// Return a string representation of this object.
    /// </summary>
    public override string ToString()
    {
      // The output holds appSecretKey as plain text, so anything that logs a Config also logs the
      // key.
      return string.Format("[TJManager.Config {0} \"{1}\" \"{2}\" {3}]", disabled, appId, appSecretKey, showDefaultAlert);
    }
  }
  /// <summary>
  /// Platform-sensitive TJ settings, set these in the TJManager inspector, these
  /// are copied in to the TJ system component that is chosen in the Start method.
  /// </summary>
  public Config editor;
  /// <summary>
  /// Only android is read in Start; editor and iOS are not read there.
  /// </summary>
  public Config iOS;
  public Config android;

  private static TJManager _instance;
  private static TJSystem _system;

  /// <summary>
  /// Gets the singleton TJ manager instance.
  /// </summary>
  public static TJManager instance
  {
    get { return _instance; }
  }
  /// <summary>
  /// Gets the singleton TJ system in use.
  /// </summary>
  public static TJSystem system
  {
    get { return _system; }
  }
  private void Awake()
  {
    // The most recently awoken manager becomes the instance; a second one replaces the first.
    _instance = this;
  }

  private IEnumerator Start()
  {
    // choose platform specific implementation and set config
    Config config;
    // The Android config is used on every platform, the editor included.
    config = android;

    // remove the editor TJ component
    Destroy(gameObject.GetComponent<EditorTJ>());

    // add correct component and set values
    if (config.disabled)
    {
      // The dummy is not given a config, so config stays null on it.
      _system = gameObject.AddComponent<DummyTJ>();
    }
    else
    {
      _system = gameObject.AddComponent<AndroidTJ>();
      // Only the config is set here; Init is not called, so whoever uses system must call Init()
      // before requesting points.
      _system.config = config;
    }
    // system is null until Start has run, so code that reads it in Awake or in the first Start
    // sees null.
    yield return null;
  }
}
