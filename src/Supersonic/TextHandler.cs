/*
 * Loads tab-separated localised text, takes one language's column from each row whose label ends
 * in "mess", and serves it by label through GetString. All state is static, so SetUpTextFile must
 * run before GetString, and each call discards the text loaded before.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Supersonic;

namespace Supersonic
{
public static class TextHandler 
{
	static Dictionary<string, string>			m_Dictionary = null;
	/// <summary>
	/// Entries are spread over dictionaries holding at most 256 each; m_Dictionary itself stays
	/// empty and only signals readiness.
	/// </summary>
	static List<Dictionary<string, string>>		m_DictionaryList = null;
	static Dictionary<string, string>			m_LastDictionary = null;
	public static int							NumberOfLanguages = 0;
	public static string[]						languagenames = new string[20];
	
	public static bool isReady
	{
		get
		{
			return m_Dictionary != null;
		}
	}

	/// <summary>
	/// Sets up the text.
	/// </summary>
	public static void SetUpTextFile(TextAsset file, string language)
	{
		// Column of the chosen language; stays 1, the first language column, when the name is not
		// in the heading row.
		int k=1;
		m_Dictionary = new Dictionary<string, string>();
		m_DictionaryList = new List<Dictionary<string, string>>(1);
		m_LastDictionary = null;

		if(file==null)
		{
		// With no file given, the TGtext resource is used.
		file = (TextAsset)Resources.Load ("TGtext", typeof(TextAsset));
		}
		
		string[] lines=TextUtils.Lines (file.text);
		int headingsdone=0;
		foreach(var line in lines)
		{
			if (line.StartsWith("//") == true) 
			{
				continue;
			}
			
			// Blank cells are kept, so each text stays in its language's column.
			var parts=line.Split (new char[]{'\t'});
			
			int numberOftokens=parts.Length;
			
			if(numberOftokens>1)
			{
				if(headingsdone==0 && parts[0]=="langageheadingsMess")
				{
					NumberOfLanguages=0;
					bool keepgoing=true;
					// Reads cells after the label until one parses as an integer:
					// "langageheadingsMess\tEnglish\tFrench\t0" gives two languages, English in
					// column 1 and French in column 2. The row needs such a number cell, and at
					// most 20 names fit.
					while(keepgoing==true)
					{
						string s=parts[NumberOfLanguages+1];
						int num=0;
						bool b=false;
						b=int.TryParse(s, out num);
						if(b==false)
						{
							languagenames[NumberOfLanguages]=s;
							NumberOfLanguages++;
						}
						else
						{
						keepgoing=false;
						}
					}
					
					// If a name appears twice, the later column wins.
					for (int kk=0; kk<NumberOfLanguages;kk++)
					{
						if(languagenames[kk]==language)
						{
						k=kk+1;
						}
					}
					
					headingsdone=1;
				}
				
				string key=parts[0].ToLower();
				
				// Keys are compared after lower-casing, so "Mess" and "mess" endings both count.
				// The heading row is stored too, so its label returns the chosen language's name.
				// A row with no cell for the language adds nothing.
				if(key.EndsWith("mess")==true && k<parts.Length)
				{
					AddToken(key, parts[k]);
				}
			}
		}
		
	}

	/// <summary>
	/// Same parsing as the TextAsset overload, from a raw string and with no resource fallback.
	/// </summary>
	public static void SetUpTextFile(string filetext, string language)
	{
		int k=1;
		m_Dictionary = new Dictionary<string, string>();
		m_DictionaryList = new List<Dictionary<string, string>>(1);
		m_LastDictionary = null;
		
		string[] lines=TextUtils.Lines (filetext);
		int headingsdone=0;
		foreach(var line in lines)
		{
			if (line.StartsWith("//") == true) 
			{
				continue;
			}
			
			var parts=line.Split (new char[]{'\t'});
			
			int numberOftokens=parts.Length;
			
			if(numberOftokens>1)
			{
				if(headingsdone==0 && parts[0]=="langageheadingsMess")
				{
					NumberOfLanguages=0;
					bool keepgoing=true;
					while(keepgoing==true)
					{
						string s=parts[NumberOfLanguages+1];
						int num=0;
						bool b=false;
						b=int.TryParse(s, out num);
						if(b==false)
						{
							languagenames[NumberOfLanguages]=s;
							NumberOfLanguages++;
						}
						else
						{
							keepgoing=false;
						}
					}
					
					for (int kk=0; kk<NumberOfLanguages;kk++)
					{
						if(languagenames[kk]==language)
						{
							k=kk+1;
						}
					}
					
					headingsdone=1;
				}
				
				string key=parts[0].ToLower();
				
				if(key.EndsWith("mess")==true && k<parts.Length)
				{
					AddToken(key, parts[k]);
				}
			}
		}
		
	}
	/// <summary>
	/// Gets a text given its label
	/// </summary>
	public static string GetString( string label )
	{
		string key = label.ToLower();
		string token = GetToken(key);
		if (token==null)
		{
			// Missing labels show as "@@@@" instead of null.
			token="@@@@";
		}
		
		return token;
	}
	/// <summary>
	/// Coroutine that yields one frame at a time until SetUpTextFile has run.
	/// </summary>
	public static IEnumerator WaitUntilReady()
	{
		while(isReady == false)
		{
			yield return null;
		}
	}
	static void AddToken( string key, string token )
	{
		// Starts a new bucket when none exists or the last is full: 600 keys end up as 256, 256
		// and 88.
		if(m_LastDictionary == null || m_LastDictionary.Count == 256)
		{
			m_LastDictionary = new Dictionary<string, string>();
			m_DictionaryList.Add(m_LastDictionary);
		}
		
		// A repeated key keeps its first text.
		if(GetToken(key) != null)
		{
			return;
		}
		
		m_LastDictionary.Add(key, token);
	}

	/// <summary>
	/// Scans buckets in order and returns the first hit, or null.
	/// </summary>
	static string GetToken( string key )
	{
		foreach(var dictionary in m_DictionaryList)
		{
			if (dictionary.ContainsKey(key) == true) 
			{
				return dictionary[key];

			}

		}
		
		return null;
	}
}
}
