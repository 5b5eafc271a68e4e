/// <summary>
/// Facts about the Android build being run. This is the Google Play build, so the Amazon store,
/// ads and GameCircle paths stay off.
/// </summary>
public static class AndroidUtils
{
	public static readonly bool isAmazonBuild = false;

	/// <summary>
	/// True while the game is still in the boot that started it; GooglePlayHelper clears it once
	/// the Google Play popup has been dealt with.
	/// </summary>
	public static bool fromBoot = true;

	/// <summary>
	/// The Google Play licence key handed to the billing system. None is set, so billing stays
	/// unpaid.
	/// </summary>
	public static readonly string licenseKey = string.Empty;

	/// <summary>
	/// Low-spec Kindles are Amazon devices, so a Google Play build never runs on one.
	/// </summary>
	public static bool getLowSpecKindle()
	{
		return false;
	}
}
