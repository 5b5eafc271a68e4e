/*
 * Looks up inspector-assigned objects by name, case-insensitively, using a lowercased list built
 * on enable.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectListAsset : ScriptableObject
{
	public Object[] objects;
	
	private List<NamedObject> list;
	
	private class NamedObject
	{
		public string name;
		public Object obj;
	}
	
	private void OnEnable()
	{
		if (objects != null)
		{
			// Null entries are dropped; duplicate names are kept, but lookups only ever return the
			// first in array order.
			list = objects
				.Where(o => o != null)
				.Select(o => new NamedObject { name = o.name.ToLower(), obj = o })
				.ToList();
		}
		else
		{
			list = null;
		}
	}
	
	public T GetObject<T>(string name)
		where T : Object
	{
		T theObject = null;
		string key = name.ToLower();
		
		var namedObject = list
			.Where(no => no.name == key)
				.FirstOrDefault();
		if (namedObject != null)
		{
			// A match of another type gives null.
			theObject = namedObject.obj as T;
		}
		return theObject;
	}
	
	public Object GetObject(string name)
	{
		return GetObject<Object>(name);
	}
}
