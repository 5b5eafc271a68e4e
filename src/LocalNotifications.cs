/*
 * Schedules Android local notifications through EtceteraAndroid and keeps their IDs in a static
 * list shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalNotifications : MonoBehaviour
{
	#region "Variables"

	public static LocalNotifications instance
	{
		get { return m_Instance; }
	}
	static LocalNotifications m_Instance = null;
	static List<int> notificationIDs = new List<int>();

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
		// Every reminder stays pending, and its ID is kept so that CancelAll can cancel it.
		notificationIDs.Add(EtceteraAndroid.scheduleNotification( secondsFromNow, "WBWS", alertText, alertText, "extradata", -1 ));
	}

	/// <summary>
	/// Cancels each stored ID, then empties the list so a later call does not cancel them again.
	/// </summary>
	public void CancelAll()
	{
		foreach (int id in notificationIDs) EtceteraAndroid.cancelNotification(id);
		notificationIDs.Clear();
	}

	#endregion
}
