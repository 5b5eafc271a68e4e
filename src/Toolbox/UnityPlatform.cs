/*
 * Exposes a platform id that the static constructor fixes to UNITY_ANDROID; no other value is ever
 * assigned.
 */
using UnityEngine;

namespace Toolbox
{
  public static class UnityPlatform
  {
    #region Enums
    public enum Id
    {
      UNKNOWN,
      UNITY_IPHONE,
      UNITY_ANDROID,
      UNITY_WP8,
      UNITY_STANDALONE_OSX,
      UNITY_STANDALONE_WIN,
      UNITY_METRO
    }
    #endregion
    #region Members
    private static Id _id;
    #endregion
    #region Properties
    public static Id id
    {
      get { return _id; }
    }
    #endregion
    #region Constructors
    static UnityPlatform()
    {
      _id = Id.UNITY_ANDROID;
    }
    #endregion
  }
}
