// Stand-in for the Flurry Android plugin (FlurryAdPlacement): where an ad is placed.
public enum FlurryAdPlacement
{
	BannerTop,
	BannerBottom,
	FullScreen,
}
