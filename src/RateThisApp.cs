/*
 * Singleton that waits until Supersonic config is ready, then reads a review URL and the localized
 * prompt title and message. It forwards the Android Etcetera alert buttons "Cancel" and "OK!" to
 * the static onRateNowCancel and onRateNowOk events. RateNow shows the review prompt and passes
 * true for its final flag only on Amazon builds.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Diagnostics;

using Debug = UnityEngine.Debug;

public class RateThisApp : MonoBehaviour {

	void Awake() {
		s_Instance = this;
	}

	// Use this for initialization
	IEnumerator Start () {
		// wait for supersonic configs to be ready
		yield return StartCoroutine(Supersonic.ConfigHandler.WaitUntilReady());

		m_Url = Supersonic.ConfigHandler.GetString("iTunesReviewURL.Free");
		m_Title = Supersonic.TextHandler.GetString("ratethisappMess");
		m_Message = Supersonic.TextHandler.GetString("ratethisappdescMess");


		// Keeping the lambda in m_OnAlertButton lets OnDestroy remove the same delegate. Any other
		// button label is ignored.
		EtceteraAndroidManager.alertButtonClickedEvent += m_OnAlertButton = (s) => {
			if (s == "Cancel") {
				onRateNowCancel();
			}
			else if (s == "OK!") {
				onRateNowOk();
			}
		};

	}

	void OnDestroy() {
		EtceteraAndroidManager.alertButtonClickedEvent -= m_OnAlertButton;
	}

	/// <summary>
	/// The empty default delegates let the events be raised with no subscribers without a null
	/// check.
	/// </summary>
	public static event System.Action onRateNowOk = delegate{};
	public static event System.Action onRateNowCancel = delegate{};

	public static RateThisApp instance {
		get {
			return s_Instance;
		}
	}

	public void RateNow() {
		if (AndroidUtils.isAmazonBuild) 
			EtceteraAndroid.askForReviewNow(m_Title, m_Message, true);
		else 
			EtceteraAndroid.askForReviewNow(m_Title, m_Message, false);
	}

	string m_Url;
	string m_Title;
	string m_Message;
	System.Action<string> m_OnAlertButton;

	int m_LaunchCount;
	int m_HoursBetweenPrompts;

	static RateThisApp s_Instance;

	static System.Action gs;
	static System.Action gt;

	/// <summary>
	/// Because of Conditional, this method and every call to it are removed from the build unless
	/// AUTO_RATE is defined, and it only acts on Amazon builds.
	/// </summary>
	[Conditional("AUTO_RATE")]
	void AutoRate() {
		if (AndroidUtils.isAmazonBuild) {
			m_LaunchCount = Supersonic.ConfigHandler.GetInt("iOSRateThisApp", 0);
			m_HoursBetweenPrompts = Supersonic.ConfigHandler.GetInt("iOSRateThisApp", 1);
			EtceteraAndroid.askForReview(m_LaunchCount, 0, m_HoursBetweenPrompts, m_Title, m_Message, true);
		}
	}
}
