using UnityEngine;

public class LocalNotifications : MonoBehaviour
{
	#region "Variables"

	public static LocalNotifications instance
	{
		get { return m_Instance; }
	}
	static LocalNotifications m_Instance = null;
	static int notificationID = 0;

	#endregion
	
	#region "monobehaviour"

	void Awake()
	{
		m_Instance = this;
	}

	void Start ()
	{	
	}

	#endregion

	#region "Methods"

	public void CreateNew(int secondsFromNow, string alertText)
	{
		// Only one reminder is kept at a time, so any earlier reminder is cancelled before the new
		// one is scheduled.
		CancelAll();

		notificationID = EtceteraAndroid.scheduleNotification( secondsFromNow, "WBWS", alertText, alertText, "extradata", -1 );
	}

	public void CancelAll()
	{
		// 0 means nothing is scheduled, so a plugin ID of 0 would never be cancelled.
		if(notificationID != 0) EtceteraAndroid.cancelNotification(notificationID);
		notificationID = 0;
	}

	#endregion
}
