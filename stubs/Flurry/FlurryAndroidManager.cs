// Stand-in for the Flurry Android plugin (FlurryAndroidManager): the events through which the
// plugin answers, raised by the stand-in FlurryAndroid. The failure events are never raised.
using System;

public static class FlurryAndroidManager
{
	public static event Action<string> spaceDidReceiveAdEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;
	public static event Action<string> adAvailableForSpaceEvent;
	public static event Action<string> adNotAvailableForSpaceEvent;
	public static event Action<string> onAdClosedEvent;
	public static event Action<string> onRenderFailedEvent;
	public static event Action<string> onVideoCompletedEvent;

	internal enum Answer
	{
		ReceivedAd,
		AdAvailable,
		VideoCompleted,
		AdClosed,
	}

	internal static void Raise(Answer answer, string adSpace)
	{
		Action<string> handlers = null;
		switch (answer)
		{
			case Answer.ReceivedAd:
				handlers = spaceDidReceiveAdEvent;
				break;
			case Answer.AdAvailable:
				handlers = adAvailableForSpaceEvent;
				break;
			case Answer.VideoCompleted:
				handlers = onVideoCompletedEvent;
				break;
			case Answer.AdClosed:
				handlers = onAdClosedEvent;
				break;
		}

		if (handlers != null)
		{
			handlers(adSpace);
		}
	}
}
