/*
 * Persistent singleton that keeps the text wad current. Awake resolves the wad name and platform
 * folder, then parses any cached copy from the persistent data path. BeginDownload fetches a small
 * version file. Only when that number exceeds the cached wad's version is the full wad fetched,
 * parsed and written back as the new cache; otherwise the cached copy is used. WaitUntilCompleted
 * lets callers wait for this. After that, GetVersion and GetText read the chosen dictionary.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Toolbox;
using UnityEngine;


public class DataDownload : MonoBehaviour
{
	[Serializable]
	public class DevelopmentSettings
	{
		public bool		noCachedData = false;
		public bool		versionDownloadFail = false;
		public bool		dataDownloadFail = false;
	}

	private static DataDownload	_instance;

	public string	testBucketUrl;
	public string	liveBucketUrl;

	public float	versionTimeOut;
	public float	dataTimeOut;

	public DataAsset	dataAsset;

	[Space(10)]
	public DevelopmentSettings	developmentSettings;

	private Dictionary<string,string>	_cachedWadDic;
	private Dictionary<string,string>	_wadDic;
	private bool						_completed = false;
	private string						_wadName;
	private string						_platform;
	private string						_cacheFilePath;

	Encoding	_encoding = Encoding.UTF8;

	public	static	DataDownload	instance		{ get { return _instance; } }
	/// <summary>
	/// False when there was no cache and the download failed, or when the chosen wad could not be
	/// parsed.
	/// </summary>
	public	bool					isValid			{ get { return _wadDic != null; } }
	
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		switch(UnityPlatform.id)
		{
			case UnityPlatform.Id.UNITY_IPHONE:			_wadName = dataAsset.iOS.name; _platform = "ios"; break;
			case UnityPlatform.Id.UNITY_ANDROID:		_wadName = dataAsset.android.name; _platform = "android"; break;
			case UnityPlatform.Id.UNITY_WP8:			_wadName = dataAsset.wp8.name; _platform = "wp8"; break;
			// With no osx list, the iOS wad name and the "ios" folder are used; Windows does the
			// same.
			case UnityPlatform.Id.UNITY_STANDALONE_OSX:	_wadName = dataAsset.osx == null ? dataAsset.iOS.name : dataAsset.osx.name; _platform = dataAsset.osx == null ? "ios" : "osx"; break;
			case UnityPlatform.Id.UNITY_STANDALONE_WIN:	_wadName = dataAsset.win == null ? dataAsset.iOS.name : dataAsset.win.name; _platform = dataAsset.win == null ? "ios" : "win"; break;
			case UnityPlatform.Id.UNITY_METRO:			_wadName = dataAsset.w8Store.name; _platform = "w8"; break;
		}

		_cacheFilePath = string.Format("{0}/{1}", Application.persistentDataPath, _wadName);
		bool	hasCachedFile = File.Exists(_cacheFilePath);

		if(hasCachedFile == true)
		{
			string	data = File.ReadAllText(_cacheFilePath, _encoding);
			_cachedWadDic = ParseWad(data);
		}

		// Trimmed so stray whitespace does not end up inside the URLs built later.
		testBucketUrl = testBucketUrl.Trim();
		liveBucketUrl = liveBucketUrl.Trim();
	}

	public
	void	BeginDownload(bool isLive)
	{		
		StartCoroutine(DownloadCR(isLive));
	}

	public
	IEnumerator	WaitUntilCompleted()
	{
		while(_completed == false)
		{
			yield return null;
		}
	}

	public
	string	GetVersion()
	{
		// Nothing is returned until the download coroutine has finished.
		if(_completed == true && isValid == true)
		{
			return GetVersion(_wadDic);
		}

		return null;
	}

	public
	int		GetVersionAsInt()
	{
		if(_completed == true && isValid == true)
		{
			return GetVersionAsInt(_wadDic);
		}
		
		return 0;
	}

	public
	string	GetText(string name)
	{
		string	text = null;

		// Expects a valid wad; Data checks isValid before calling this.
		if(_wadDic.ContainsKey(name) == true)
		{
			text = _wadDic[name];
		}

		return text;
	}

	IEnumerator	DownloadCR(bool isLive)
	{
		bool			wait = true;
		// Stays 0 when there is no cache or its version is unreadable, so any positive server
		// version triggers a full download.
		int				cachedDataVersion = 0;
		bool			downloadWad = false;

		if(_cachedWadDic != null)
		{
			cachedDataVersion = GetVersionAsInt(_cachedWadDic);
		}
		
		string			url = BuildUrl(_platform, _wadName, isLive, false);
	
		Download.BeginDownload(url, versionTimeOut
			, null
			, (bool success, WWW www, object context) =>
			{
				if(success == true)
				{
					// A response that is not a number counts as a failed check.
					int		cdnDataVersion;
					// Example: with cached version 12, a server "13" fetches the wad, while "12"
					// or "11" keeps the cache.
					if(int.TryParse(www.text, out cdnDataVersion) == true && cdnDataVersion > cachedDataVersion)
					{
						downloadWad = true;
					}
					else
					{
						_wadDic = _cachedWadDic;
					}
				}
				else
				{
					_wadDic = _cachedWadDic;
				}
	
				wait = false;
			}
		);
		
		while(wait == true)
		{
			yield return null;
		}
		
		if(downloadWad == true)
		{
			wait = true;
			url = BuildUrl(_platform, _wadName, isLive, true);

			Download.BeginDownload(url, dataTimeOut
				, null
				, (bool success, WWW www, object context) =>
				{
					if(success == true)
					{
						_wadDic = ParseWad(www.text);
						// The raw text is cached exactly as received and is parsed again on the
						// next Awake.
						File.WriteAllText(_cacheFilePath, www.text, _encoding);
					}
					else
					{
						if(_cachedWadDic != null)
						{
							_wadDic = _cachedWadDic;
						}
					}

					wait = false;
				}
			);
		}
	
		// When no wad was requested, wait is already false and this loop exits at once.
		while(wait == true)
		{
			yield return null;
		}
		
		_completed = true;
		// The cached dictionary is dropped here; _wadDic may still refer to it.
		_cachedWadDic = null;
	}
	

	string		BuildUrl(string platform, string name, bool isLive, bool isWad)
	{
		// Example with base B, platform android, wad W and live: the version URL is
		// B/data/android/W/live/dv.txt and the wad URL is B/data/android/W/live/W.txt. Each gets
		// the current tick count as the dummy query, so every request URL differs.
		return string.Format("{0}/data/{1}/{2}/{3}/{4}.txt?dummy={5}", isLive == true ? liveBucketUrl : testBucketUrl,
																	platform,
																	name,
																	isLive == true ? "live" : "test",
																	isWad == true ? name : "dv",
																	DateTime.Now.Ticks);
	}

	Dictionary<string,string>	ParseWad(string wad)
	{
		Dictionary<string, string>		result = null;
		
		// A wad that cannot be read is refused, as one with a wrong checksum is.
		try
		{
			result = Toolbox.TextWad.ParseWad(wad, null, null);
		}
		catch(Exception)
		{
		}
		
		return result;
	}

	
	string	GetVersion(Dictionary<string, string> dic)
	{
		string	result = null;

		if(dic.ContainsKey("version") == true)
		{
			result = dic["version"];
		}

		return result;
	}

	int	GetVersionAsInt(Dictionary<string, string> dic)
	{
		int		result = 0;
		string	version = GetVersion(dic);

		if(version != null)
		{
			// A missing or non-numeric version gives 0, because TryParse leaves 0 on failure.
			int.TryParse(version, out result);
		}

		return result;
	}
}
