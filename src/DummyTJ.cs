/// <summary>
/// Dummy TJ behaviour to use on platforms where TJ is unavailable.
/// </summary>
public class DummyTJ : TJSystem
{
	/// <summary>
	/// Every request returns false, so callers treat it as not sent and wait for no callback.
	/// </summary>
	public override bool ShowOffers() 
	{	
		return false;
	}

  public override bool RequestTapPoints()
  {
    return false;
  }

  public override bool SpendTapPoints(int points)
  {
    return false;
  }
  public override void ActionComplete(string action)
	{
	}

  protected override void Init(TJManager.Config config)
  {
  }
}
