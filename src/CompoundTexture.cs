/*
 * Base asset that pairs a material with a text asset; when loadFromResources is set, both are
 * fetched from Resources by name on enable and dropped on disable, and subclasses build their own
 * data from them after base.OnEnable.
 */
using UnityEngine;

public abstract class CompoundTexture : ScriptableObject 
{
	public Material material;
	public TextAsset textAsset;
	public bool loadFromResources;
	public string materialResource;
	public string textAssetResource;
	public bool ignore2xResource;
	private bool _x2;
	public bool x2
	{
		get
		{
			return _x2;
		}
	}
	
	public Texture texture
	{
		get
		{
			return material == null
				? null
					: material.mainTexture;
		}
	}
	
	private T loadResource<T>(string resourceName)
		where T : Object
	{
		string[] resourceNames = new string[]
		{
			string.Format("{0}@2x", resourceName),
			string.Format("{0}", resourceName)
		};
		
		T resource = null;
		foreach (var name in resourceNames)
		{	
			if(!_x2 && name.Contains("@2x"))
			{
				continue;
			}			
			resource = Resources.Load(name, typeof(T)) as T;
			
			if(resource != null)
			{
				break;
			}
		}
		
		return resource;
	}
	
	protected virtual void OnEnable()
	{
		
		if (loadFromResources)
		{
			_x2 = false;
			
			loadResources();
		}
	}
	
	protected virtual void OnDisable()
	{
		if (loadFromResources)
		{
			material = null;
			textAsset = null;
		}
	}
	
	private void loadResources()
	{
		material = loadResource<Material>(materialResource);
		textAsset = loadResource<TextAsset>(textAssetResource);
	}
}
