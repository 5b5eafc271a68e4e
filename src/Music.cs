using UnityEngine;

public class Music : MonoBehaviour
{
	#region "Variables"

	public static Music instance
	{
		get { return _instance; }
	}
	private static Music _instance;
	
	public ObjectListAsset clips;
	private AudioSource _audioSource;
	public int changeTuneStatus;
	public float pauseTime;
	private static int _currentClipNum;
	private float _volumeScale = 1f;

	#endregion

	#region "monobehaviour"

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	void Start ()
	{	
		_audioSource = GetComponent<AudioSource>();

		//set music to be at the 'silence' position
		_currentClipNum = 0;
		
		//-1 means at the moment 'no clip is playing'
		_currentClipNum = -1;

		changeTuneStatus = 0;
	}

	#endregion

	#region "Methods"

	/// <summary>
	/// When the clip name is null, the current clip plays.
	/// </summary>
	public void Play(string clipName = null)
	{
		AudioClip desiredClip = clipName == null ? _audioSource.clip : clips.GetObject<AudioClip>(clipName);
		AudioClip currentClip = _audioSource.clip;
		
		if (currentClip != desiredClip)
		{
			_audioSource.clip = desiredClip;
		}
		
		// apply current volume scale
		SetVolume();
		
		_audioSource.Play();
	}

	private void PlayRandom()
	{
		int n = 0;
		
		// Level ranges map to clip slots 3 to 9. Levels 99 and up reuse slot 8, so clips needs at
		// least 10 entries.
		int level = QuizQuestQuestions.comp.getLevelIndex();
		if(level < 10) n = 3;
		if(level >= 10 && level < 20) n = 4;
		if(level >= 20 && level < 40) n = 5;
		if(level >= 40 && level < 60) n = 6;
		if(level >= 60 && level < 80) n = 7;
		if(level >= 80 && level < 90) n = 8;
		if(level >= 90 && level < 99) n = 9;
		if(level >= 99) n = 8;

		//if no chapter or yes pass, use current clip number, else new tune
		if(changeTuneStatus == 3) n = _currentClipNum;
		else _currentClipNum = n;
		
		AudioClip desiredClip = (AudioClip)clips.objects[n];
		AudioClip currentClip = _audioSource.clip;
		
		if (currentClip != desiredClip)
		{
			_audioSource.clip = desiredClip;
		}
		
		// apply current volume scale
		SetVolume();
		
		_audioSource.Play();
	}

	private void PlayRandomAF()
	{
		int n = 0;
		
		int level = QuizQuestQuestions.comp.getLevelIndex();
		if(level < 10) n = 3;
		if(level >= 10 && level < 20) n = 4;
		if(level >= 20 && level < 40) n = 5;
		if(level >= 40 && level < 60) n = 6;
		if(level >= 60 && level < 80) n = 7;
		if(level >= 80 && level < 90) n = 8;
		if(level >= 90 && level < 99) n = 9;
		if(level >= 99) n = 8;

		//if same as currently orig tune, OR if yes pass, use orig, else new
		if(n == _currentClipNum || changeTuneStatus == 2)
		{
			Resume();
		}
		else
		{
			Stop();
			PlayRandom();
		}
	}

	void Update()
	{
		//if not 0 or 3, check for pause
		if(changeTuneStatus > 0 && changeTuneStatus < 3)
		{
			//countdown
			pauseTime-=Time.deltaTime;
			//if less 0, any 'chapter tune' must now play, or maybe 'new tune' if it was a 'chapter exit'
			if(pauseTime < 0.0f)
			{
				PlayRandomAF();
				// Status 2 moves to 3 so that the next track loop keeps the same tune, and status
				// 1 returns to 0.
				if(changeTuneStatus == 2) changeTuneStatus = 3;
				else changeTuneStatus = 0;
			}
		}
		else
		{
			if(!_audioSource.isPlaying)
			{
				PlayRandom();
			}
		}
	}

	public void Stop()
	{
		_audioSource.Stop();
	}

	public void Pause()
	{
		_audioSource.Pause();
	}

	public void Resume()
	{
		// apply current volume scale
		SetVolume();

		_audioSource.Play();
	}

	public void SetVolume()
	{
		// The volume is the local scale times the global music setting. For example, 1 × 0.5 gives
		// 0.5.
		_audioSource.volume = _volumeScale * Example.comp.musicVolume;
	}

	public void playFanfare(string str, float length, int status)
	{
		//if currently already playing 'end of chapter',  do not play any more fanfares
		if(changeTuneStatus == 1) return;
		if(changeTuneStatus == 2) return;

		//if 'start of cut', clear flag
		if(status == 1) Example.comp.playCutsceneFanfareFlag = 0;

		//pause and restart music timer
		Pause();
		// Any status other than 1 or 2 still pauses the music, but Update will not count down
		// pauseTime.
		changeTuneStatus = status;
		pauseTime = length;

		//play fanfare tune
		Sfx.instance.Play(str);
	}

	#endregion
}
