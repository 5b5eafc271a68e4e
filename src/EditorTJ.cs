using UnityEngine;

/// <summary>
/// Editor implementation (for testing) of TJSystem.
/// </summary>
public class EditorTJ : TJSystem
{
  /// <summary>
  /// Fields that can be edited in the inspector for testing in the editor; no behaviour on them is
  /// shown here.
  /// </summary>
  public int tapPointsBalance;
  public int tapPointsToEarn;
  public bool requestTapPointsSuccess = true;
  public bool spendTapPointsSuccess = true;
}
