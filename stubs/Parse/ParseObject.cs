// Stand-in for the Parse SDK (Parse.ParseObject): a small working replacement for the server-backed
// object. Properties live in the object; SaveAsync stores the changed ones in the class's file
// (see ParseStore.cs) and sends Increment as an add to the stored number, so concurrent runs do
// not overwrite each other's counts; FetchAllAsync re-reads the stored objects into the given
// ones; RegisterSubclass makes queries return the subclass for its [ParseClassName]. The tasks are
// returned already completed (faulted when the work failed).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		static readonly Dictionary<string, Type> s_Subclasses = new Dictionary<string, Type>();

		readonly string m_ClassName;
		string m_ObjectId;
		Dictionary<string, object> m_Values = new Dictionary<string, object>();
		readonly HashSet<string> m_Set = new HashSet<string>();
		readonly Dictionary<string, long> m_Increments = new Dictionary<string, long>();

		protected ParseObject()
		{
			m_ClassName = ClassNameOf(GetType());
		}

		public static void RegisterSubclass<T>() where T : ParseObject, new()
		{
			string className = ClassNameOf(typeof(T));
			if (className == null)
			{
				throw new ArgumentException(typeof(T).Name + " has no [ParseClassName] attribute.");
			}

			lock (s_Subclasses)
			{
				s_Subclasses[className] = typeof(T);
			}
		}

		/// <summary>
		/// A missing or null property reads as default(T); stored numbers convert to the asked
		/// number type.
		/// </summary>
		protected T GetProperty<T>(string propertyName)
		{
			object value;
			if (!m_Values.TryGetValue(propertyName, out value) || value == null)
			{
				return default(T);
			}

			if (value is T)
			{
				return (T)value;
			}

			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		protected void SetProperty<T>(T value, string propertyName)
		{
			m_Values[propertyName] = value;
			m_Set.Add(propertyName);
			m_Increments.Remove(propertyName);
		}

		public void Increment(string key, long amount)
		{
			object value;
			long current = 0;
			if (m_Values.TryGetValue(key, out value) && value != null)
			{
				current = Convert.ToInt64(value, CultureInfo.InvariantCulture);
			}
			m_Values[key] = current + amount;

			// After a SetProperty the sum is sent as the new value; otherwise as an add.
			if (!m_Set.Contains(key))
			{
				long pending;
				m_Increments.TryGetValue(key, out pending);
				m_Increments[key] = pending + amount;
			}
		}

		public Task SaveAsync()
		{
			try
			{
				Dictionary<string, object> set = new Dictionary<string, object>();
				foreach (string key in m_Set)
				{
					set[key] = m_Values[key];
				}

				Dictionary<string, object> stored = ParseStore.Save(m_ClassName, m_ObjectId, set, m_Increments);
				Load(stored);
				return Task.CompletedTask;
			}
			catch (Exception e)
			{
				return Task.FromException(e);
			}
		}

		/// <summary>
		/// Every object must have been saved; the stored fields replace the local ones, unsaved
		/// changes included. Returns the same objects.
		/// </summary>
		public static Task<IEnumerable<T>> FetchAllAsync<T>(IEnumerable<T> objects) where T : ParseObject
		{
			try
			{
				List<T> list = objects.ToList();
				Dictionary<string, List<Dictionary<string, object>>> classes = new Dictionary<string, List<Dictionary<string, object>>>();
				List<Dictionary<string, object>> found = new List<Dictionary<string, object>>(list.Count);

				foreach (T obj in list)
				{
					if (obj.m_ObjectId == null)
					{
						throw new InvalidOperationException("A ParseObject must be saved before it can be fetched.");
					}

					List<Dictionary<string, object>> records;
					if (!classes.TryGetValue(obj.m_ClassName, out records))
					{
						records = ParseStore.ReadAll(obj.m_ClassName);
						classes.Add(obj.m_ClassName, records);
					}

					Dictionary<string, object> record = records.Find(r => ParseStore.GetObjectId(r) == obj.m_ObjectId);
					if (record == null)
					{
						throw new InvalidOperationException("ParseObject " + obj.m_ClassName + "/" + obj.m_ObjectId + " is not stored.");
					}
					found.Add(record);
				}

				for (int i = 0; i < list.Count; ++i)
				{
					list[i].Load(found[i]);
				}
				return Task.FromResult<IEnumerable<T>>(list);
			}
			catch (Exception e)
			{
				return Task.FromException<IEnumerable<T>>(e);
			}
		}

		/// <summary>
		/// The stored class name of a registered subclass; throws for a type not registered.
		/// </summary>
		internal static string RegisteredClassName(Type type)
		{
			string className = ClassNameOf(type);
			lock (s_Subclasses)
			{
				Type registered;
				if (className == null || !s_Subclasses.TryGetValue(className, out registered) || registered != type)
				{
					throw new InvalidOperationException("Call ParseObject.RegisterSubclass<" + type.Name + ">() before querying it.");
				}
			}
			return className;
		}

		internal static T FromStored<T>(Dictionary<string, object> record) where T : ParseObject
		{
			T obj = (T)Activator.CreateInstance(typeof(T), true);
			obj.Load(record);
			return obj;
		}

		void Load(Dictionary<string, object> record)
		{
			m_ObjectId = ParseStore.GetObjectId(record);
			m_Values = new Dictionary<string, object>(record);
			m_Values.Remove("objectId");
			m_Set.Clear();
			m_Increments.Clear();
		}

		static string ClassNameOf(Type type)
		{
			ParseClassNameAttribute attribute = type.GetCustomAttribute<ParseClassNameAttribute>(false);
			return attribute != null ? attribute.ClassName : null;
		}
	}
}
