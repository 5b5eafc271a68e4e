// Stand-in for the Parse server (the storage behind Parse.ParseObject and Parse.ParseQuery<T>):
// one JSON file per class, <folder>/<ClassName>.json, holding an array of objects, each with its
// "objectId" and its fields. The folder is the environment variable PARSE_DATA_PATH, read on every
// use, default <Application.persistentDataPath>/parse. Every read goes to the file, so runs that
// share the folder see each other's objects. A change takes <ClassName>.lock exclusively, reads,
// changes and then replaces the file whole, so concurrent runs neither lose nor tear writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Prime31;

namespace Parse
{
	internal static class ParseStore
	{
		const string ObjectIdKey = "objectId";
		static readonly object s_Lock = new object();

		public static string folder
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PARSE_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(UnityEngine.Application.persistentDataPath, "parse");
				}
				return path;
			}
		}

		public static string GetObjectId(Dictionary<string, object> record)
		{
			object id;
			record.TryGetValue(ObjectIdKey, out id);
			return id as string;
		}

		/// <summary>
		/// The stored objects of a class, in the order they were first saved; none when the class
		/// has no file yet.
		/// </summary>
		public static List<Dictionary<string, object>> ReadAll(string className)
		{
			lock (s_Lock)
			{
				return Read(DataPath(className));
			}
		}

		/// <summary>
		/// Saves one object: the fields in `set` replace the stored ones, the amounts in
		/// `increments` are added to the stored numbers (a missing field counts as 0). A null
		/// objectId adds a new object. Returns the object as stored.
		/// </summary>
		public static Dictionary<string, object> Save(string className, string objectId, Dictionary<string, object> set, Dictionary<string, long> increments)
		{
			lock (s_Lock)
			{
				string dataPath = DataPath(className);
				Directory.CreateDirectory(Path.GetDirectoryName(dataPath));

				using (FileStream classLock = OpenLock(Path.ChangeExtension(dataPath, ".lock")))
				{
					List<Dictionary<string, object>> records = Read(dataPath);
					Dictionary<string, object> record = null;

					if (objectId != null)
					{
						record = records.Find(r => GetObjectId(r) == objectId);
						if (record == null)
						{
							throw new InvalidOperationException("ParseObject " + className + "/" + objectId + " is not stored.");
						}
					}
					else
					{
						record = new Dictionary<string, object>();
						record[ObjectIdKey] = NewObjectId();
						records.Add(record);
					}

					foreach (KeyValuePair<string, object> pair in set)
					{
						record[pair.Key] = pair.Value;
					}

					foreach (KeyValuePair<string, long> pair in increments)
					{
						object stored;
						long current = 0;
						if (record.TryGetValue(pair.Key, out stored) && stored != null)
						{
							current = Convert.ToInt64(stored);
						}
						record[pair.Key] = current + pair.Value;
					}

					string json = JsonText.Encode(records, true);
					string temp = dataPath + "." + Guid.NewGuid().ToString("N") + ".tmp";
					File.WriteAllText(temp, json, new UTF8Encoding(false));
					File.Move(temp, dataPath, true);

					// What was written, read back as a reader would see it.
					return (Dictionary<string, object>)JsonText.Decode(JsonText.Encode(record));
				}
			}
		}

		static string DataPath(string className)
		{
			if (string.IsNullOrEmpty(className))
			{
				throw new InvalidOperationException("The ParseObject has no class name.");
			}

			foreach (char c in className)
			{
				if (!(char.IsAsciiLetterOrDigit(c) || c == '_'))
				{
					throw new ArgumentException("Invalid Parse class name: " + className);
				}
			}

			return Path.Combine(folder, className + ".json");
		}

		static List<Dictionary<string, object>> Read(string dataPath)
		{
			List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();

			if (!File.Exists(dataPath))
			{
				return records;
			}

			List<object> list = JsonText.Decode(File.ReadAllText(dataPath)) as List<object>;
			if (list == null)
			{
				throw new IOException("The Parse data file " + dataPath + " does not hold a JSON array.");
			}

			foreach (object item in list)
			{
				Dictionary<string, object> record = item as Dictionary<string, object>;
				if (record != null && GetObjectId(record) != null)
				{
					records.Add(record);
				}
			}
			return records;
		}

		/// <summary>
		/// Waits up to 10 seconds for another run to release the class.
		/// </summary>
		static FileStream OpenLock(string lockPath)
		{
			for (int attempt = 0; ; ++attempt)
			{
				try
				{
					return new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				}
				catch (IOException)
				{
					if (attempt >= 400)
					{
						throw;
					}
					Thread.Sleep(25);
				}
			}
		}

		static string NewObjectId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}
	}
}
