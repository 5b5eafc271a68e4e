using System;
using System.Collections;
using GARMETIX;
using UnityEngine;


public class GARMETIXManager : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public bool		disabled = false;
		public string	key;
		public	GARMETIX.Ads	ads;
		public bool  analytics = true;
		
		public override
		string	ToString()
		{
			return string.Format("[GARMETIXManager.Config {0} \"{1}\" {2} {3}]", disabled, key, ads, analytics);
		}
	};

	private static	GARMETIXManager		_instance;

	private static	GARMETIXSystem		_system;

	public	GARMETIXManager.Config	editor;
	public 	GARMETIXManager.Config	iOS;	
	public 	GARMETIXManager.Config	android;	
	public 	GARMETIXManager.Config	wp8;	

	public	static	GARMETIXManager	instance		{ get { return _instance; } }
	
	public	static	GARMETIXSystem	system		{ get { return _system; } }

	private	void		Awake()
	{
		_instance = this;
	}

	private IEnumerator Start()
	{
		string			key = null;
		GARMETIX.Ads			ads = GARMETIX.Ads.None;
		bool			analytics = true;

		Destroy(GetComponent<EditorGARMETIX>());

		// Only the Android config is read here; the editor, iOS and wp8 configs are ignored.
		GARMETIXManager.Config config	= android;

		// A disabled config passes a null key and Ads.None to Init.
		if(config.disabled == true)
			_system = gameObject.AddComponent<DummyGARMETIX>();
		else
		{
			_system = gameObject.AddComponent<AndroidGARMETIX>();
			key = config.key;
			ads = config.ads;
			analytics = config.analytics;
		}

		// The system is created in Start, so it is null during other components' Awake.
		_system.Init(key, ads, analytics);
		yield return null;
	}
}
