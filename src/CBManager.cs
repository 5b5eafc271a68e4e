/*
 * Scene singleton that picks the Chartboost backend. Awake registers the instance and creates a
 * child holding ChartboostAndroidManager. Start removes any EditorCB and reads the Amazon or
 * Google config. It adds DummyCB when that config is disabled, otherwise AndroidCB, and calls Init
 * on the one it added. system is null until Start has run.
 */
using System;
using System.Collections;
using UnityEngine;


public class CBManager : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public bool		disabled = false;
		public string	appId;
		public string	appSignature;
		
		public override
		string	ToString()
		{
			return string.Format("[CBManager.Config: {0} \"{1}\" \"{2}\"]", disabled, appId, appSignature);
		}
	};

	private static	CBManager		_instance;
	private static	CBSystem		_system;

	public	CBManager.Config	editor;
	public 	CBManager.Config	iOS;	
	public 	CBManager.Config	android_google;	
	public 	CBManager.Config	android_amazon;	
	
	public static	CBManager	instance		{ get { return _instance; } }
	public static	CBSystem	system		{ get { return _system; } }

	private	void		Awake()
	{
		_instance = this;
		
		GameObject	go = new GameObject("ChartBoostAndroidManager");
		go.transform.parent = transform;
		go.AddComponent<ChartboostAndroidManager>();
		
	}

	private IEnumerator Start()
	{
		string	appId = null;
		string	appSignature = null;

		Destroy(GetComponent<EditorCB>());
		CBManager.Config config;
		
		if(AndroidUtils.isAmazonBuild) {
			config = android_amazon;
		}
		else {
			config = android_google;
		}
		
		// A disabled config leaves appId and appSignature null when they are passed to Init.
		if(config.disabled == true)
			_system = gameObject.AddComponent<DummyCB>();
		else
		{
			_system = gameObject.AddComponent<AndroidCB>();
			appId = config.appId;
			appSignature = config.appSignature;
			
		}

		_system.Init(appId, appSignature);
		yield return null;
	}
}
