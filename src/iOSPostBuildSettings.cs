/*
 * An asset holding settings: a bundle short version defaulting to 1.0, localization names, custom
 * plist key and value pairs, and native message options.
 */
using System;

using UnityEngine;

public class iOSPostBuildSettings : ScriptableObject 
{  
	public string bundleShortVersion = "1.0";

	public string[] localizations;

	[Serializable]
	public class CustomPListString
	{
		public string key;
		public string val;
	}

	public CustomPListString[] customPListStrings;

	[Serializable]
	public class NativeMessages
	{
		public bool addCode = false;
		public string target = "NativeMessageHandler";
		public string message = "HandleMessage";
	}

	public NativeMessages nativeMessages = null;
}
