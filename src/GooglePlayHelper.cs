/*
 * Holds static sign-in flags and an error string; ShowGooglePlayPopup only sets
 * AndroidUtils.fromBoot to false.
 */
using UnityEngine;

public static class GooglePlayHelper
{
	public static bool fromPopupSignIn = false;
	public static bool signInError = false;
	public static string signInErrorStr = string.Empty;

	#region ShowGooglePlayPopup()

	public static void ShowGooglePlayPopup()
	{
		AndroidUtils.fromBoot = false;
	}

	#endregion
}
