// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object, with its name,
// the "destroyed counts as null" comparisons and the static Destroy / DontDestroyOnLoad / Instantiate.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		internal static bool IsNullLike(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNullLike(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNullLike(a);
			bool bNull = IsNullLike(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (ReferenceEquals(other, null))
			{
				return IsNullLike(this);
			}
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return (GetName() ?? "") + " (" + GetType().FullName + ")";
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.ScheduleDestroy(obj);
		}

		/// <summary>Keeps the root of the object alive when another scene is loaded.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Engine.MarkDontDestroyOnLoad(target);
		}

		/// <summary>A copy of the object (a game object or a component's game object: the whole hierarchy).</summary>
		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original);
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}
	}
}
