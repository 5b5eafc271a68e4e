// Stand-in for the Unity engine (UnityEngine.GameObject): a named object holding a Transform and
// components, with its own active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		internal bool activeSelfFlag = true;
		internal bool dontDestroyOnLoad;

		public GameObject(string name)
		{
			this.name = name;
			Engine.RegisterGameObject(this);
			transformComponent = new Transform();
			transformComponent.AttachTo(this);
			components.Add(transformComponent);
			Engine.RegisterComponent(transformComponent);
		}

		// used by Instantiate: registration is done by the engine
		internal GameObject(string name, bool register)
		{
			this.name = name;
			if (register)
			{
				Engine.RegisterGameObject(this);
			}
		}

		public Transform transform
		{
			get { return transformComponent; }
		}

		public int layer { get; set; }

		/// <summary>Active and every parent active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed)
				{
					return false;
				}
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
				{
					if (!t.gameObject.activeSelfFlag)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object is silently ignored here, whereas Unity throws a
			// MissingReferenceException.
			if (activeSelfFlag == value || destroyed)
			{
				return;
			}
			activeSelfFlag = value;
			Engine.RefreshHierarchy(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponentOfType(typeof(T));
		}

		internal Component GetComponentOfType(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>Components of type T on this object and its children; inactive objects are left out unless asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				CollectInChildren(this, found, includeInactive);
			}
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if ((!go.activeSelfFlag && !includeInactive) || go.destroyed)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (!c.destroyed && c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transformComponent.children.ToArray())
			{
				CollectInChildren(child.gameObject, found, includeInactive);
			}
		}
	}
}
