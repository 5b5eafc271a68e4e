// Stand-in for the Amazon Mobile Ads plugin (AmazonAds): an ad service, not rebuilt; no ad is
// drawn, so removing the ads only prints one line.
using System;

public static class AmazonAds
{
	public static void removeAds()
	{
		Console.WriteLine("[AmazonAds] ads removed");
	}
}
