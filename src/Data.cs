/*
 * Text lookup singleton. A name is resolved first against the wad downloaded by DataDownload, then
 * against the text assets bundled in dataAsset for the running platform. GetVersion has no bundled
 * fallback and returns null until a valid download exists.
 */
using UnityEngine;


public class Data : MonoBehaviour
{
	private static	Data	_instance;
	
	public	DataAsset	dataAsset;
	
	public static	Data	instance		{ get { return _instance; } }

	
	private void Awake()
	{
		_instance = this;
	}

	public
	string	GetVersion()
	{
		string	version = null;

		if(DataDownload.instance != null && DataDownload.instance.isValid == true)
		{
			version = DataDownload.instance.GetVersion();
		}

		return version;
	}

	public
	string	GetText(string name)
	{
		string	text = null;

		// Downloaded text wins. A name missing from it, or an invalid download, falls through to
		// the bundled list.
		if(DataDownload.instance != null && DataDownload.instance.isValid == true)
		{
			text = DataDownload.instance.GetText(name);
		}

		if(text == null)
		{
			DataListAsset	dataListAsset = null;

			switch(Toolbox.UnityPlatform.id)
			{
				case Toolbox.UnityPlatform.Id.UNITY_IPHONE		:	dataListAsset = dataAsset.iOS; break;
				case Toolbox.UnityPlatform.Id.UNITY_ANDROID	:	dataListAsset = dataAsset.android; break;
				case Toolbox.UnityPlatform.Id.UNITY_WP8			:	dataListAsset = dataAsset.wp8; break;
				case Toolbox.UnityPlatform.Id.UNITY_METRO		:	dataListAsset = dataAsset.w8Store; break;
				// OSX and Windows use the iOS list when their own list is not set.
				case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_OSX	:	dataListAsset = dataAsset.osx != null ? dataAsset.osx : dataAsset.iOS; break;
				case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_WIN	:	dataListAsset = dataAsset.win != null ? dataAsset.win : dataAsset.iOS; break;
			}

			TextAsset	textAsset = dataListAsset.GetTextAsset(name);

			if(textAsset != null)
			{
				text = textAsset.text;
			}
		}

		return text;
	}


	public void UnloadDataAsset()
	{
        DataAsset	asset = dataAsset;
        // Both references are cleared before unloading, so neither component still points at the
        // asset.
        dataAsset = null;
        
        if(DataDownload.instance)
            DataDownload.instance.dataAsset = null;
            
		Resources.UnloadAsset(asset);
	}
}
