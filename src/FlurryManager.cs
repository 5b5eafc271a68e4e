/*
 * Builds the analytics system at Start. It removes the EditorFlurry component, then adds a
 * DummyFlurry if the android config is disabled, or otherwise an AndroidFlurry fed that config's
 * key, ads and analytics, and calls Init on it. instance is set in Awake, but system stays null
 * until Start runs.
 */
using System;
using System.Collections;
using Flurry;
using UnityEngine;


public class FlurryManager : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public bool		disabled = false;
		public string	key;
		public	Flurry.Ads	ads;
		public bool  analytics = true;
		
		public override
		string	ToString()
		{
			return string.Format("[FlurryManager.Config {0} \"{1}\" {2} {3}]", disabled, key, ads, analytics);
		}
	};

	private static	FlurryManager		_instance;

	private static	FlurrySystem		_system;

	public	FlurryManager.Config	editor;
	public 	FlurryManager.Config	iOS;	
	public 	FlurryManager.Config	android;	
	public 	FlurryManager.Config	wp8;	

	public	static	FlurryManager	instance		{ get { return _instance; } }
	
	public	static	FlurrySystem	system		{ get { return _system; } }

	private	void		Awake()
	{
		_instance = this;
	}

	private IEnumerator Start()
	{
		// A disabled config initialises the dummy with these defaults: null key, no ads, analytics
		// on.
		string			key = null;
		Flurry.Ads			ads = Flurry.Ads.None;
		bool			analytics = true;

		Destroy(GetComponent<EditorFlurry>());

		// Only the android config is read here; editor, iOS and wp8 go unused by Start.
		FlurryManager.Config config	= android;

		if(config.disabled == true)
			_system = gameObject.AddComponent<DummyFlurry>();
		else
		{
			_system = gameObject.AddComponent<AndroidFlurry>();
			key = config.key;
			ads = config.ads;
			analytics = config.analytics;
		}

		_system.Init(key, ads, analytics);
		yield return null;
	}
}
