/*
 * A scene MonoBehaviour that records itself as the static instance in Awake. In Start it removes
 * any EditorIAP component, adds exactly one IAPSystem component to the same GameObject, and calls
 * Init on it. The chosen backend is exposed through the static system property, which is null
 * until Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Helper class used to set up the correct form of IAP for the running platform.
/// </summary>
public class IAPManager : MonoBehaviour
{
    static IAPManager _instance;
	static IAPSystem _system;

    [System.Serializable]
    public class Settings
	{
        public bool disabled = false;
		
        public override string ToString()
		{
            return string.Format("[IAPManager.Settings: {0}]", disabled);
        }
    }
	
	public Settings editor;
	public Settings iOS;
	public Settings android;
	public Settings wp8;
	public Settings w8;
	
	public static IAPManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	public static IAPSystem system
	{
		get
		{
			return _system;
		}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Running in Start means all other game objects have been initialized, so it's time to set up IAP properly.
	// Start returns IEnumerator rather than void so that the process can yield until it's ready to proceed.
	IEnumerator Start()
	{
		string key = null;
		Settings settings = android;

        GameObject.Destroy(this.GetComponent<EditorIAP>());
        
		if(settings.disabled)
		{
			_system = gameObject.AddComponent<DummyIAP>();
		}
		else
		{
			if(AndroidUtils.isAmazonBuild)
			{
				_system = gameObject.AddComponent<AmaznIAP>();
			}
			else
			{
				_system = gameObject.AddComponent<GoogleV2IAP>();
				// Only the GoogleV2IAP path supplies a license key, so AmaznIAP and DummyIAP get
				// Init(null).
				key = AndroidUtils.licenseKey;
			}
			// Only reached when not disabled, so a DummyIAP's settings property stays null.
			_system.settings = settings;
		}
		
		_system.Init(key);
		yield return null;
	}
}
