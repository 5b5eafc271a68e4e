/*
 * Dictionary of Flurry event parameters with a readable ToString and an int overload of Add.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Flurry
{
	public class EventParameters : Dictionary<string,string>
	{
		public override		string	ToString()
		{
			string	text = "[Flurry.EventParameters";
			foreach(KeyValuePair<string, string> keyvalue in this)
			{
				text += string.Format(" \"{0}\"->\"{1}\" ", keyvalue.Key, keyvalue.Value);
			}
			text += "]";
			
			return text;
		}
		
		/// <summary>
		/// Stores the value as the int's ToString text. A duplicate key throws, as it does with the
		/// string Add.
		/// </summary>
		public   void Add (string key, int val)
        {
			Add (key, val.ToString ());
        }
	}
}
