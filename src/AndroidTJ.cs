/*
 * Connects the abstract TJ system to the Android plugin. Each public request sets a busy flag,
 * runs the matching base-class prologue and calls the static plugin method. The plugin's events,
 * hooked in Init, come back into the private handlers, which clear the flag and pass the result to
 * the base-class epilogues. While a flag is set, a second request of the same kind returns false
 * without reaching the plugin.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Android implementation of the TJ system built on top of the Android native plugin and
/// C# wrapper provided by the 3rd party developer. Native code is calling methods using
/// UnitySendMessage.
/// </summary>
public class AndroidTJ : TJSystem
{
  /// <summary>
  /// There is one busy flag per kind of request. Each is set when its request starts and is cleared
  /// only by its result handlers, or, for offers, by the app resuming.
  /// </summary>
  private bool _isShowingOffers;
  private bool _isRequestingTapPoints;
  private bool _isSpendingTapPoints;
  /// <summary>
  /// Called when application is paused instead of adding a component to track this.
  /// </summary>
  /// <param name="isPaused">If set to <c>true</c> is paused.</param>
  private IEnumerator OnApplicationPause(bool isPaused)
  {
    // The end of the offers view is detected as the app coming back from pause while offers are
    // marked as showing. A pause or resume with no offers showing does nothing.
    if (_isShowingOffers && isPaused == false)
    {
      _isShowingOffers = false;
      SHOW_OFFERS_END();
    }
    yield return null;
  }
  public override bool ShowOffers() 
	{
		if (_isShowingOffers)
    {
      return false;
    }
    _isShowingOffers = true;
    SHOW_OFFERS_BEGIN();
    TapjoyAndroid.showOffers();
    return true;
	}

  public override bool RequestTapPoints()
  {
    if (_isRequestingTapPoints)
    {
      return false;
    }
    _isRequestingTapPoints = true;
    REQUEST_TAP_POINTS();
    TapjoyAndroid.getTapPoints();
    return true;
  }

  public override bool SpendTapPoints(int points)
  {
    if (_isSpendingTapPoints)
    {
      return false;
    }
    _isSpendingTapPoints = true;
    SPEND_TAP_POINTS(points);
    TapjoyAndroid.spendTapPoints(points);
    return true;
  }

  public override void ActionComplete(string action)
  {
    ACTION_COMPLETE(action);
    TapjoyAndroid.actionComplete(action);
  }

  protected override void Init(TJManager.Config config)
  {
    INIT(config);
    // All five handlers are subscribed before the plugin's init call, so events raised from that
    // call onward reach them.
    TapjoyAndroidManager.getUpdatePointsFailedEvent += OnReceiveTapPointsFailed;
    TapjoyAndroidManager.getUpdatePointsEvent += OnTapPointsReceived;
    TapjoyAndroidManager.getSpendPointsResponseEvent += OnTapPointsSpent;
    TapjoyAndroidManager.getSpendPointsResponseFailedEvent += OnSpendTapPointsFailed;
    TapjoyAndroidManager.earnedTapPointsEvent += OnTapPointsEarned;
    
    TapjoyAndroid.init(config.appId, config.appSecretKey); 
    string userId = SystemInfo.deviceUniqueIdentifier;
    TapjoyAndroid.setUserId(userId);
    INIT_DONE();
  }

  private void OnReceiveTapPointsFailed(string s)
  {
    // A result that arrives with no request pending is dropped, so each request is answered at
    // most once.
    if (_isRequestingTapPoints)
    {
      _isRequestingTapPoints = false;
      TAP_POINTS_RECEIVED(false, s, 0, string.Empty, string.Empty);
    }
  }

  private void OnTapPointsReceived(int total)
  {
    if (_isRequestingTapPoints)
    {
      _isRequestingTapPoints = false;
      TAP_POINTS_RECEIVED(true, null, total, string.Empty, string.Empty);
    }
  }

  private void OnTapPointsEarned(string s)
  {
    // Earned points are reported whether or not any request is pending.
    int amount = int.Parse(s);
    TAP_POINTS_EARNED(amount);
  }

  private void OnTapPointsSpent(string s)
  {
    if (_isSpendingTapPoints)
    {
      _isSpendingTapPoints = false;
      int total = int.Parse(s);
      TAP_POINTS_SPENT(true, s, total);
    }
  }

  private void OnSpendTapPointsFailed(string s)
  {
    if (_isSpendingTapPoints)
    {
      _isSpendingTapPoints = false;
      TAP_POINTS_SPENT(false, s, 0);
    }
  }
}
