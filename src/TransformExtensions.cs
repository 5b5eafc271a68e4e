/*
 * Changes one component of a transform's world position, local position or local scale, or adds an
 * offset to one local position component, leaving the other two components as they were.
 */
using UnityEngine;

/// <summary>
/// Convenience methods to set parameters of transform without changing other values.
/// </summary>
public static class TransformExtensions
{
  /// <summary>
  /// This writes in world space, so the resulting local position also depends on the parent's
  /// transform.
  /// </summary>
  public static void SetPositionX(this Transform transform, float val)
  {
    // Vector3 is a struct, so the property returns a copy; the edited copy must be assigned back,
    // or the transform stays unchanged.
    Vector3 pos = transform.position;
    pos.x = val;
    transform.position = pos;
  }
  public static void SetPositionY(this Transform transform, float val)
  {
    Vector3 pos = transform.position;
    pos.y = val;
    transform.position = pos;
  }
  public static void SetPositionZ(this Transform transform, float val)
  {
    Vector3 pos = transform.position;
    pos.z = val;
    transform.position = pos;
  }
  public static void SetLocalPositionX(this Transform transform, float val)
  {
    Vector3 pos = transform.localPosition;
    pos.x = val;
    transform.localPosition = pos;
  }
  public static void SetLocalPositionY(this Transform transform, float val)
  {
    Vector3 pos = transform.localPosition;
    pos.y = val;
    transform.localPosition = pos;
  }
  public static void SetLocalPositionZ(this Transform transform, float val)
  {
    Vector3 pos = transform.localPosition;
    pos.z = val;
    transform.localPosition = pos;
  }
  public static void SetLocalScaleX(this Transform transform, float val)
  {
    Vector3 scl = transform.localScale;
    scl.x = val;
    transform.localScale = scl;
  }
  public static void SetLocalScaleY(this Transform transform, float val)
  {
    Vector3 scl = transform.localScale;
    scl.y = val;
    transform.localScale = scl;
  }
  public static void SetLocalScaleZ(this Transform transform, float val)
  {
    Vector3 scl = transform.localScale;
    scl.z = val;
    transform.localScale = scl;
  }
  public static void OffsetLocalPositionX(this Transform transform, float offset)
  {
    // This adds rather than replaces: a local position of (1, 2, 3) offset by 0.5 on X becomes
    // (1.5, 2, 3).
    Vector3 pos = transform.localPosition;
    pos.x += offset;
    transform.localPosition = pos;
  }
  public static void OffsetLocalPositionY(this Transform transform, float offset)
  {
    Vector3 pos = transform.localPosition;
    pos.y += offset;
    transform.localPosition = pos;
  }
  public static void OffsetLocalPositionZ(this Transform transform, float offset)
  {
    Vector3 pos = transform.localPosition;
    pos.z += offset;
    transform.localPosition = pos;
  }
}
