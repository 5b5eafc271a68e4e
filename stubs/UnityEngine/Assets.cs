// Stand-in for the Unity engine (UnityEngine.TextAsset, Texture, Material, Mesh, AudioClip,
// ScriptableObject): asset holders; no drawing, no sound.
using System;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string text)
		{
			content = text;
		}

		public string text
		{
			get { return content; }
		}

		public override string ToString()
		{
			return content;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class AudioClip : Object
	{
	}

	public sealed class Mesh : Object
	{
		public Mesh()
		{
		}

		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Color[] colors { get; set; }
		public int[] triangles { get; set; }

		public void Clear()
		{
			vertices = null;
			uv = null;
			colors = null;
			triangles = null;
		}

		/// <summary>Bounds are not modelled.</summary>
		public void RecalculateBounds()
		{
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>Creates the object and calls its OnEnable message.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance = (T)Activator.CreateInstance(typeof(T), true);
			Engine.SendScriptableOnEnable(instance);
			return instance;
		}
	}
}
