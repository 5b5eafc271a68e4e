// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): what is attached to a
// game object, and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool enabledState;   // OnEnable called and OnDisable not called since
		internal bool pendingAwake;   // added while a scene builder runs: Awake/OnEnable wait for the builder's end

		internal void AttachTo(GameObject go)
		{
			owner = go;
		}

		internal override string GetName()
		{
			return owner != null ? owner.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (owner != null)
			{
				owner.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner != null ? owner.transformComponent : null; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>()
		{
			return owner != null ? owner.GetComponent<T>() : default(T);
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object and its active children.</summary>
		public void BroadcastMessage(string methodName, object parameter)
		{
			if (owner != null)
			{
				Engine.Broadcast(owner, methodName, parameter);
			}
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}
}
