// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject, AndroidJavaClass): there is no Java VM;
// calls answer default values, except that an AndroidJavaObject result is a new (empty) handle so that
// call chains go on.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal AndroidJavaObject()
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Answer<ReturnType>();
		}

		internal static T Answer<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject();
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Answer<ReturnType>();
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Answer<FieldType>();
		}
	}
}
