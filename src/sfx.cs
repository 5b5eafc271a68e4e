/*
 * Plays named sound effects: Play looks up an AudioClip by name in the clips asset and plays it as
 * a one-shot on this object's AudioSource. Names with no clip are ignored.
 */
using UnityEngine;
using Supersonic;




public class Sfx : MonoBehaviour
{
	private AudioSource _audioSource;
	private static Sfx _instance;
	public ObjectListAsset clips;
	private float _volumeScale = 1.0f;
	
	public static Sfx instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		_instance = this;
	}
	
	void OnDestroy ()
	{
		_instance = null;
	}

	// Use this for initialization
	void Start ()
	{
		_audioSource = GetComponent<AudioSource>();
	}
	
	public void Play(string clipName)
	{
		AudioClip clip = clips.GetObject<AudioClip>(clipName);
		
		if (clip != null)
		{
			// Volume scale is 1, so the global sfxVolume is used as is; for example, 0.5 plays at
			// half volume.
			float volume = _volumeScale * Example.comp.sfxVolume;
			
			_audioSource.PlayOneShot(clip, volume);
		}
	}
}
