using System;
using UnityEngine;

/// <summary>
/// Abstract component that represents a usable implementation of TJSystem (or Tapjoy).
/// Use the TJManager Script Reference to look up the Script Reference for the whole system.
/// https:// knowledge.tapjoy.com/Developers/Unity_Android_SDK#Installing_the_SDK_.28Integrating_without_the_plugin.29
/// </summary>
public abstract class TJSystem : MonoBehaviour
{
	/// <summary>
	/// Action to call when offers view is closed.
	/// </summary>
	public static Action onViewClosed;
	/// <summary>
	/// Action to call when success/failure result of tap points request returns.
	/// </summary>
  public static Action<bool, string, int> onTapPointsReceived;
	/// <summary>
	/// Action to call when tap points are earned.
	/// </summary>
  public static Action<int> onTapPointsEarned;
	/// <summary>
	/// Action to call when success/failure result of tap points request returns.
	/// </summary>
  public static Action<bool, string, int> onTapPointsSpent;
  /// <summary>
  /// Implementation behind Internal flag (interface unclear).
  /// </summary>
  protected bool _isInitialised;
	/// <summary>
	/// Gets or sets the application identifier.
	/// </summary>
	public string appId { get; set; }
  /// <summary>
  /// The application secret key from the app page on TJ.
  /// </summary>
  public  string appSecretKey { get; set; }
	/// <summary>
	/// TJ Init Mode (not sure what this flag is).
	/// </summary>
	public  bool initVideo { get; set; }
  /// <summary>
  /// Configuration object to TJ implementation (iOS, Android, Editor, etc).
  /// </summary>
  public TJManager.Config config { get; set; }
  /// <summary>
  /// Calls Init() using the config member to set parameters.
  /// </summary>
  public void Init()
  {
    // Calls the protected overload with the config that TJManager assigned; if it was never set,
    // config is null.
    Init(config);
  }
  /// <summary>
  /// Shows the offers view.
  /// </summary>
	/// <returns><c>true</c>, if offers was shown, <c>false</c> otherwise.</returns>
  public virtual bool ShowOffers()
	{
		// The base makes no request and returns false, so any platform without an override behaves
		// like the dummy.
		return false;
	}
  /// <summary>
  /// Call this to request tap points balance; set onTapPointsResponse to intercept result.
  /// </summary>
  /// <returns><c>true</c>, if tap get points request has been sent, <c>false</c> otherwise.</returns>
  public virtual bool RequestTapPoints()
  {
    return false;
  }
  /// <summary>
  /// Call this to spend tap points.
  /// </summary>
  /// <returns><c>true</c>, if tap points was requested to be spent, <c>false</c> otherwise.</returns>
  /// <param name="points">Points amount to spend</param>
  public virtual bool SpendTapPoints(int points)
  {
    return false;
  }
  /// <summary>
  /// Fires an action event to Tapjoy 
  /// </summary>
  /// <param name="action">Name of the action event, these are configured on Tapjoy's website</param>
  public virtual void ActionComplete(string action)
	{
	}
  /// <summary>
  /// Init the specified config.
  /// </summary>
  /// <param name="config">Configuration for TJ</param>
  protected virtual void Init(TJManager.Config config)
  {
  }
  /// <summary>
  /// Prologue to Init <see cref="TJSystem.Init"/>.
  /// </summary>
  /// <param name="config">Configuration</param>
  protected void INIT(TJManager.Config config)
  {
  }
  /// <summary>
  /// Epilogue to Init <see cref="TJSystem.Init"/>.
  /// </summary>
  protected void INIT_DONE()
  {
    // This is the only place the flag is set, so a system counts as initialised only once an
    // override calls INIT_DONE.
    _isInitialised = true;
  }
  /// <summary>
  /// Prologue to ShowOffers <see cref="TJSystem.ShowOffers"/>.
  /// </summary>
  protected void SHOW_OFFERS_BEGIN()
  {
  }
  /// <summary>
  /// Epilogue to ShowOffers <see cref="TJSystem.ShowOffers"/>.
  /// </summary>
  protected void SHOW_OFFERS_END()
  {
    // The static callback is shared by every TJSystem instance, so the last subscriber to assign
    // it is the one called.
    if (onViewClosed != null)
    {
      onViewClosed();
    }
  }
  /// <summary>
  /// Prologue to RequestTapPoints <see cref="TJSystem.RequestTapPoints"/>.
  /// </summary>
  protected void REQUEST_TAP_POINTS()
  {
  }
  /// <summary>
  /// Epilogue to tap points request <see cref="TJSystem.RequestTapPoints"/>.
  /// </summary>
  /// <param name="success">Is success state</param>
  /// <param name="s">Error message</param>
  /// <param name="amount">Points amount</param>
  /// <param name="currencyId">Currency identifier</param>
  /// <param name="currencyName">Currency name</param>
  protected void TAP_POINTS_RECEIVED(bool success, string s, int amount, string currencyId, string currencyName)
  {
    if (onTapPointsReceived != null)
    {
      // currencyId and currencyName are not passed on; subscribers get only success, message and
      // amount.
      onTapPointsReceived(success, s, amount);
    }
  }
  /// <summary>
  /// Epilogue to tap points earned <see cref="TJSystem.RequestTapPoints"/>.
  /// </summary>
  /// <param name="amount">Points amount</param>
  protected void TAP_POINTS_EARNED(int amount)
  {
    if (onTapPointsEarned != null)
    {
      // Raised whenever the native side reports earned points, not only after a request from this
      // class.
      onTapPointsEarned(amount);
    }
  }
  /// <summary>
  /// Prologue to SpendTapPoints <see cref="TJSystem.SpendTapPoints"/>.
  /// </summary>
  /// <param name="points">Points amount</param>
  protected void SPEND_TAP_POINTS(int points)
  {
  }
  /// <summary>
  /// Epilogue to tap points request <see cref="TJSystem.SpendTapPoints"/>.
  /// </summary>
  /// <param name="success">Is success state</param>
  /// <param name="s">Error message</param>
  /// <param name="total">Total tap points spent</param>
  protected void TAP_POINTS_SPENT(bool success, string s, int total)
  {
    if (onTapPointsSpent != null)
    {
      // On success total is the number parsed from the native response string, and s is that same
      // string.
      onTapPointsSpent(success, s, total);
    }
  }
  /// <summary>
  /// Prologue to ActionComplete <see cref="TJSystem.ActionComplete"/>.
  /// </summary>
  /// <param name="action">Action name</param>
  protected void ACTION_COMPLETE(string action)
  {
  }
}
