/*
 * Forwards each string passed to HandleMessage to all subscribers of the static onMessage event;
 * the empty default delegate lets it be raised with no subscribers.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System;

public class NativeMessageHandler : MonoBehaviour
{
	#region "Variables"

	public static event System.Action<string> onMessage = delegate {};

	public static NativeMessageHandler instance
	{
		get { return m_Instance; }
	}
	static NativeMessageHandler m_Instance;
	void Awake() { m_Instance = this; }

	#endregion

	#region "monobehaviour"

	void Start ()
	{	
	}

	void HandleMessage( string message )
	{
		onMessage(message);
	}

	#endregion
}
