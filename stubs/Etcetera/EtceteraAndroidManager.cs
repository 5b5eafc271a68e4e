// Stand-in for the Prime31 Etcetera Android plugin (EtceteraAndroidManager): the event through
// which the review prompt reports the pressed button, raised by the stand-in EtceteraAndroid.
using System;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void RaiseAlertButtonClicked(string button)
	{
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(button);
		}
	}
}
