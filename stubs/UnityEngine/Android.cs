// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject, AndroidJavaClass): there is no Java VM;
// calls answer default values, except that an AndroidJavaObject result is a new (empty) handle so that
// call chains go on.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Answer<ReturnType>(methodName);
		}

		internal static T Answer<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(member);
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Answer<ReturnType>(methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Answer<FieldType>(fieldName);
		}
	}
}
