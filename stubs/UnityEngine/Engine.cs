// Stand-in for the Unity engine: the engine's own loop (the "host" part that src never calls; the start
// program and the tests drive it). Holds every live object, sends the MonoBehaviour messages found by name,
// steps coroutines, runs scene builders and finishes Destroy calls at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		static int deferDepth;
		static bool listsDirty;

		// ---- host API ----

		/// <summary>Set by Application.Quit: the app has closed.</summary>
		public static bool HasQuit { get; internal set; }

		/// <summary>Registers the builder of a scene (replaces an earlier one of the same name).</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Like the engine's LoadLevel: destroys every root object not marked DontDestroyOnLoad (OnDisable and
		/// OnDestroy are sent), then runs the builder; Awake/OnEnable of the components added meanwhile are
		/// deferred until the builder returns, then sent in creation order to active objects.
		/// </summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' is not registered");
				return;
			}
			// The old scene is torn down and the new one built within this call. Unity's LoadLevel
			// takes effect only in the next frame.
			ProcessDestroys();
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (!go.destroyed && ReferenceEquals(go.transformComponent.parentTransform, null) && !go.dontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			ProcessDestroys();
			Compact();
			RunBuilder(build);
		}

		/// <summary>
		/// Runs frames. Each frame: advance Time; Start for behaviours that have not started; Update; step
		/// coroutines; the Later actions due; OnGUI; finish pending Destroys; clear the one-frame input.
		/// </summary>
		public static void RunFrames(int count, float frameTime)
		{
			for (int i = 0; i < count; i++)
			{
				RunFrame(frameTime);
			}
		}

		/// <summary>The touches Input reports during the next frame only.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.pendingTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.pendingKeys.Add(key);
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.widthValue = width;
			Screen.heightValue = height;
		}

		/// <summary>OnApplicationPause(paused) to every MonoBehaviour (enabled or not) of the active objects.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed && mb.awoken && mb.owner.activeInHierarchy)
				{
					// As in the engine, an IEnumerator OnApplicationPause runs as a coroutine.
					IEnumerator routine = SendMessage(mb, "OnApplicationPause", paused) as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(mb, routine);
					}
				}
			}
		}

		/// <summary>Runs the action once during the next frame (after coroutines, before OnGUI); may be called from any thread.</summary>
		public static void Later(Action action)
		{
			if (action != null)
			{
				lock (later)
				{
					later.Add(new KeyValuePair<int, Action>(Time.frameCountValue + 1, action));
				}
			}
		}

		/// <summary>Every live game object, in creation order.</summary>
		public static IEnumerable<GameObject> AllGameObjects
		{
			get
			{
				List<GameObject> live = new List<GameObject>();
				foreach (GameObject go in gameObjects)
				{
					if (!go.destroyed)
					{
						live.Add(go);
					}
				}
				return live;
			}
		}

		/// <summary>
		/// A fresh engine in the same process: every object is dropped (no messages), coroutines, Later queue,
		/// input, Time, screen size and random numbers start over, PlayerPrefs and loaded resources are
		/// forgotten (read again from the current folders on next use). Registered scenes stay.
		/// </summary>
		public static void Reset()
		{
			foreach (Coroutine c in coroutines)
			{
				c.Stop();
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			foreach (GameObject go in gameObjects)
			{
				go.destroyed = true;
			}
			gameObjects.Clear();
			components.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			deferred.Clear();
			lock (later)
			{
				later.Clear();
			}
			deferDepth = 0;
			listsDirty = false;
			Time.deltaTimeValue = 0f;
			Time.timeSum = 0.0;
			Time.frameCountValue = 0;
			Input.Reset();
			Screen.widthValue = 640;
			Screen.heightValue = 960;
			Application.targetFrameRate = 0;
			PlayerPrefs.Forget();
			Resources.Reset();
			GUI.Reset();
			Random.Reseed();
		}

		// ---- frame ----

		static void RunFrame(float frameTime)
		{
			Time.frameCountValue++;
			Time.deltaTimeValue = frameTime;
			Time.timeSum += frameTime;
			Input.BeginFrame();

			StartPass();

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && mb.enabledState && !mb.destroyed)
				{
					SendMessage(mb, "Update", null);
				}
			}

			int frame = Time.frameCountValue;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.finished)
				{
					continue;
				}
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy)
				{
					co.Stop();
					continue;
				}
				if (co.lastStepFrame != frame && co.Ready)
				{
					co.Step();
				}
			}
			coroutines.RemoveAll(c => c.finished);

			List<Action> due = new List<Action>();
			lock (later)
			{
				later.RemoveAll(kv =>
				{
					if (kv.Key <= frame)
					{
						due.Add(kv.Value);
						return true;
					}
					return false;
				});
			}
			foreach (Action action in due)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Debug.LogExceptionInternal(e);
				}
			}

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.enabledState && !mb.destroyed)
				{
					SendMessage(mb, "OnGUI", null);
				}
			}

			ProcessDestroys();
			Compact();
			Input.EndFrame();
		}

		static void StartPass()
		{
			for (int round = 0; round < 100; round++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.started || !mb.enabledState || mb.destroyed)
					{
						continue;
					}
					any = true;
					mb.started = true;
					object result = SendMessage(mb, "Start", null);
					IEnumerator routine = result as IEnumerator;
					if (routine != null && !mb.destroyed)
					{
						StartCoroutine(mb, routine);
					}
				}
				if (!any)
				{
					return;
				}
			}
		}

		static void Compact()
		{
			if (!listsDirty)
			{
				return;
			}
			listsDirty = false;
			gameObjects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.destroyed);
			behaviours.RemoveAll(c => c.destroyed);
		}

		// ---- scenes ----

		static void RunBuilder(Action build)
		{
			deferDepth++;
			try
			{
				build();
			}
			finally
			{
				deferDepth--;
				if (deferDepth == 0)
				{
					FlushDeferred();
				}
			}
		}

		static void FlushDeferred()
		{
			Component[] list = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in list)
			{
				c.pendingAwake = false;
			}
			foreach (Component c in list)
			{
				RefreshComponent(c);
			}
		}

		internal static AsyncOperation LoadSceneAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered");
				op.done = true;
				return op;
			}
			Later(() =>
			{
				try
				{
					RunBuilder(build);
				}
				finally
				{
					op.done = true;
				}
			});
			return op;
		}

		// ---- objects ----

		internal static void RegisterGameObject(GameObject go)
		{
			gameObjects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Add(mb);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (Object.IsNullLike(go))
			{
				Debug.LogError("AddComponent on a destroyed game object");
				return null;
			}
			// As in the engine, the bare MonoBehaviour is no script that can be added.
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(MonoBehaviour))
			{
				Debug.LogError("AddComponent: " + type + " is not a component type", go);
				return null;
			}
			if (type == typeof(Transform))
			{
				return go.transformComponent;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.requiredType != null && go.GetComponentOfType(req.requiredType) == null)
				{
					AddComponent(go, req.requiredType);
				}
			}
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogExceptionInternal(e.InnerException ?? e);
				return null;
			}
			c.AttachTo(go);
			go.components.Add(c);
			RegisterComponent(c);
			if (deferDepth > 0)
			{
				c.pendingAwake = true;
				deferred.Add(c);
			}
			else
			{
				RefreshComponent(c);
			}
			return c;
		}

		/// <summary>Brings the component's messages up to date with its object's state: Awake, OnEnable, OnDisable.</summary>
		internal static void RefreshComponent(Component c)
		{
			if (c.destroyed || c.pendingAwake || c.owner == null)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.awoken && c.owner.activeInHierarchy)
			{
				c.awoken = true;
				if (mb != null)
				{
					SendMessage(mb, "Awake", null);
				}
				if (c.destroyed)
				{
					return;
				}
			}
			bool active = c.owner.activeInHierarchy;
			bool shouldEnable = active && c.awoken;
			if (shouldEnable && !c.enabledState)
			{
				c.enabledState = true;
				if (mb != null)
				{
					SendMessage(mb, "OnEnable", null);
				}
			}
			else if (!shouldEnable && c.enabledState)
			{
				c.enabledState = false;
				if (mb != null)
				{
					if (!active)
					{
						StopCoroutines(mb);
					}
					SendMessage(mb, "OnDisable", null);
				}
			}
		}

		internal static void RefreshHierarchy(GameObject go)
		{
			List<Component> list = new List<Component>();
			CollectComponents(go, list, null);
			foreach (Component c in list)
			{
				RefreshComponent(c);
			}
		}

		static void CollectComponents(GameObject go, List<Component> list, List<GameObject> objects)
		{
			if (objects != null)
			{
				objects.Add(go);
			}
			list.AddRange(go.components);
			foreach (Transform child in go.transformComponent.children.ToArray())
			{
				CollectComponents(child.gameObject, list, objects);
			}
		}

		internal static void MarkDontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component comp = target as Component;
			if (go == null && comp != null)
			{
				go = comp.owner;
			}
			if (Object.IsNullLike(go))
			{
				return;
			}
			// only root objects can be kept; for a child the whole root is kept
			Transform t = go.transformComponent;
			while (!ReferenceEquals(t.parentTransform, null))
			{
				t = t.parentTransform;
			}
			t.gameObject.dontDestroyOnLoad = true;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj)
		{
			if (Object.IsNullLike(obj))
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted; destroy the game object instead", obj);
				return;
			}
			if (!pendingDestroy.Contains(obj))
			{
				pendingDestroy.Add(obj);
			}
		}

		static void ProcessDestroys()
		{
			int guard = 0;
			while (pendingDestroy.Count > 0 && guard++ < 100)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			List<Component> list = new List<Component>();
			List<GameObject> objects = new List<GameObject>();
			if (!ReferenceEquals(go, null))
			{
				CollectComponents(go, list, objects);
			}
			else if (!ReferenceEquals(comp, null))
			{
				list.Add(comp);
			}
			else
			{
				obj.destroyed = true;
				return;
			}
			foreach (Component c in list)
			{
				if (c.enabledState && !c.destroyed)
				{
					c.enabledState = false;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						StopCoroutines(mb);
						SendMessage(mb, "OnDisable", null);
					}
				}
			}
			foreach (Component c in list)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
					if (mb.awoken && !mb.destroyed)
					{
						SendMessage(mb, "OnDestroy", null);
					}
				}
			}
			foreach (Component c in list)
			{
				c.destroyed = true;
			}
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
			}
			if (!ReferenceEquals(go, null))
			{
				Transform parent = go.transformComponent.parentTransform;
				if (!ReferenceEquals(parent, null))
				{
					parent.children.Remove(go.transformComponent);
				}
			}
			else if (!ReferenceEquals(comp.owner, null))
			{
				comp.owner.components.Remove(comp);
			}
			listsDirty = true;
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original)
		{
			if (Object.IsNullLike(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject sourceGo = original as GameObject;
			Component sourceComp = original as Component;
			if (sourceGo == null && sourceComp != null)
			{
				sourceGo = sourceComp.owner;
			}
			if (sourceGo == null)
			{
				// Only a game object or a component is accepted here. Unity's Instantiate also
				// clones other Objects, such as a ScriptableObject.
				throw new ArgumentException("Only a game object or a component can be instantiated.");
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = CloneHierarchy(sourceGo, null, map, copies);
			root.name = sourceGo.name + "(Clone)";
			foreach (Component c in copies)
			{
				RemapFields(c, map);
			}
			if (deferDepth > 0)
			{
				foreach (Component c in copies)
				{
					c.pendingAwake = true;
					deferred.Add(c);
				}
			}
			else
			{
				RefreshHierarchy(root);
			}
			return sourceComp != null ? (Object)map[sourceComp] : root;
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject go = new GameObject(source.name, true);
			go.activeSelfFlag = source.activeSelfFlag;
			go.layer = source.layer;
			map[source] = go;
			foreach (Component c in source.components)
			{
				if (c.destroyed)
				{
					continue;
				}
				Component copy;
				Transform t = c as Transform;
				if (t != null)
				{
					Transform nt = new Transform();
					nt.localPos = t.localPos;
					nt.localScl = t.localScl;
					go.transformComponent = nt;
					copy = nt;
				}
				else
				{
					copy = (Component)c.ShallowCopy();
				}
				copy.destroyed = false;
				copy.awoken = false;
				copy.enabledState = false;
				copy.pendingAwake = false;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null)
				{
					mb.started = false;
				}
				copy.AttachTo(go);
				go.components.Add(copy);
				RegisterComponent(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			if (parent != null)
			{
				go.transformComponent.parentTransform = parent;
				parent.children.Add(go.transformComponent);
			}
			foreach (Transform child in source.transformComponent.children.ToArray())
			{
				if (!child.destroyed)
				{
					CloneHierarchy(child.gameObject, go.transformComponent, map, copies);
				}
			}
			return go;
		}

		static void RemapFields(Component copy, Dictionary<object, object> map)
		{
			// Only fields that hold an Object directly, a one-dimensional Object array, or a List
			// of an Object type are pointed at the copies. References inside nested serializable
			// classes or structs keep pointing at the original's objects, whereas Unity remaps
			// those too.
			for (Type t = copy.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType || f.FieldType == typeof(string))
					{
						continue;
					}
					object value = f.GetValue(copy);
					if (value == null)
					{
						continue;
					}
					object mapped;
					if (value is Object)
					{
						if (map.TryGetValue(value, out mapped))
						{
							f.SetValue(copy, mapped);
						}
						continue;
					}
					Array array = value as Array;
					if (array != null)
					{
						if (array.Rank == 1 && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
						{
							Array remapped = RemapArray(array, map);
							if (remapped != null)
							{
								f.SetValue(copy, remapped);
							}
						}
						continue;
					}
					Type vt = value.GetType();
					if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(vt.GetGenericArguments()[0]))
					{
						IList list = (IList)value;
						bool any = false;
						foreach (object item in list)
						{
							if (item != null && map.ContainsKey(item))
							{
								any = true;
								break;
							}
						}
						if (any)
						{
							IList newList = (IList)Activator.CreateInstance(vt);
							foreach (object item in list)
							{
								newList.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
							}
							f.SetValue(copy, newList);
						}
					}
				}
			}
		}

		static Array RemapArray(Array array, Dictionary<object, object> map)
		{
			Array result = null;
			for (int i = 0; i < array.Length; i++)
			{
				object item = array.GetValue(i);
				object mapped;
				if (item != null && map.TryGetValue(item, out mapped))
				{
					if (result == null)
					{
						result = (Array)array.Clone();
					}
					result.SetValue(mapped, i);
				}
			}
			return result;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null", mb);
				return null;
			}
			if (mb.destroyed || mb.owner == null || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + (mb.owner != null ? mb.owner.name : "") + "' is inactive!", mb);
				return null;
			}
			Coroutine co = new Coroutine(mb, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.owner, mb))
				{
					co.Stop();
				}
			}
		}

		// ---- messages ----

		internal static void SendScriptableOnEnable(ScriptableObject so)
		{
			SendMessage(so, "OnEnable", null);
		}

		internal static void Broadcast(GameObject go, string methodName, object parameter)
		{
			if (go.destroyed || !go.activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
			{
				if (FindMessage(mb.GetType(), methodName, 1) != null || FindMessage(mb.GetType(), methodName, 0) != null)
				{
					received = true;
					SendMessage(mb, methodName, parameter, true);
				}
			}
			if (!received)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!", go);
			}
		}

		static object SendMessage(Object target, string name, object parameter)
		{
			return SendMessage(target, name, parameter, parameter != null);
		}

		/// <summary>Calls the named method (any visibility, declared on the type or a base) and returns its result.</summary>
		static object SendMessage(Object target, string name, object parameter, bool withParameter)
		{
			Type type = target.GetType();
			MethodInfo method = null;
			object[] args = null;
			if (withParameter)
			{
				method = FindMessage(type, name, 1);
				args = new object[] { parameter };
			}
			if (method == null)
			{
				method = FindMessage(type, name, 0);
				args = null;
			}
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogExceptionInternal(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Message " + name + " on " + type.Name + " has a parameter of the wrong type: " + e.Message, target);
			}
			return null;
		}

		static MethodInfo FindMessage(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			if (messageCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
			}
			messageCache[key] = found;
			return found;
		}
	}
}
