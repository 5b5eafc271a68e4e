// Stand-in for the Parse SDK (Parse.ParseQuery<T>): a query over the class's stored objects (see
// ParseStore.cs). Each Where… returns a new query; FindAsync re-reads the file, keeps the objects
// that meet every constraint and returns them as T, which must have been registered with
// ParseObject.RegisterSubclass<T>() (otherwise the task is faulted).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly List<KeyValuePair<string, List<object>>> m_ContainedIn;

		public ParseQuery()
		{
			m_ContainedIn = new List<KeyValuePair<string, List<object>>>();
		}

		ParseQuery(ParseQuery<T> source, string key, List<object> values)
		{
			m_ContainedIn = new List<KeyValuePair<string, List<object>>>(source.m_ContainedIn);
			m_ContainedIn.Add(new KeyValuePair<string, List<object>>(key, values));
		}

		/// <summary>
		/// Keeps the objects whose `key` equals one of `values` (numbers compare by value).
		/// </summary>
		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			return new ParseQuery<T>(this, key, values.Cast<object>().ToList());
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			try
			{
				string className = ParseObject.RegisteredClassName(typeof(T));
				List<T> found = new List<T>();

				foreach (Dictionary<string, object> record in ParseStore.ReadAll(className))
				{
					if (m_ContainedIn.All(c => Matches(record, c.Key, c.Value)))
					{
						found.Add(ParseObject.FromStored<T>(record));
					}
				}
				return Task.FromResult<IEnumerable<T>>(found);
			}
			catch (Exception e)
			{
				return Task.FromException<IEnumerable<T>>(e);
			}
		}

		static bool Matches(Dictionary<string, object> record, string key, List<object> values)
		{
			object stored;
			record.TryGetValue(key, out stored);
			return values.Any(v => SameValue(stored, v));
		}

		static bool SameValue(object stored, object wanted)
		{
			if (stored == null || wanted == null)
			{
				return stored == null && wanted == null;
			}

			if (IsNumber(stored) && IsNumber(wanted))
			{
				return Convert.ToDouble(stored) == Convert.ToDouble(wanted);
			}

			return stored.Equals(wanted);
		}

		static bool IsNumber(object value)
		{
			return value is long || value is int || value is short || value is byte || value is double || value is float || value is decimal;
		}
	}
}
