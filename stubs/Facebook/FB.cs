// Stand-in for the Facebook Unity SDK (FB, FBResult, InitDelegate, HideUnityDelegate,
// FacebookDelegate): a sign-in service, not rebuilt. Init completes on the next frame. Login signs
// in the user named by the local JSON file at the path in the environment variable
// FACEBOOK_USER_FILE (read when used) and fails with an Error when it is unset, missing or has no
// id. API answers the Graph queries the game sends (/me, /me/permissions, /me/friends,
// /{id}?fields=picture...) from that file, on the next frame. The file:
//   {"id":"1","name":"Ann","picture":"https://host/ann.png",
//    "permissions":["public_profile","user_friends"],"declined":["email"],
//    "friends":[{"id":"2","name":"Bob","picture":"https://host/bob.png"}]}
// "picture" (the profile picture's url), "permissions" (default ["public_profile"]), "declined" and
// "friends" are optional; a person without "picture" is answered without a url.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using Prime31;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	internal FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	/// <summary>
	/// Null when the call succeeded.
	/// </summary>
	public string Error { get; private set; }

	/// <summary>
	/// The answer as JSON text (for a failed Graph call, Graph's error object).
	/// </summary>
	public string Text { get; private set; }
}

public static class FB
{
	static bool s_Initialized;
	static string s_UserId = string.Empty;

	public static bool IsInitialized
	{
		get { return s_Initialized; }
	}

	public static bool IsLoggedIn
	{
		get { return s_UserId.Length > 0; }
	}

	/// <summary>
	/// Empty while nobody is signed in.
	/// </summary>
	public static string UserId
	{
		get { return s_UserId; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		UnityEngine.Engine.Later(() =>
		{
			s_Initialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		});
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		UnityEngine.Engine.Later(() =>
		{
			FBResult result;
			string error = null;
			Dictionary<string, object> user = s_Initialized ? ReadUserFile(out error) : null;

			if (!s_Initialized)
			{
				result = new FBResult(null, "FB.Init has not completed.");
			}
			else if (user == null)
			{
				result = new FBResult(null, error);
			}
			else
			{
				s_UserId = Text(user, "id");
				Dictionary<string, object> answer = new Dictionary<string, object>();
				answer["is_logged_in"] = true;
				answer["user_id"] = s_UserId;
				result = new FBResult(JsonText.Encode(answer), null);
			}

			if (callback != null)
			{
				callback(result);
			}
		});
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		UnityEngine.Engine.Later(() =>
		{
			FBResult result;
			try
			{
				result = new FBResult(JsonText.Encode(Answer(query)), null);
			}
			catch (GraphException e)
			{
				Dictionary<string, object> details = new Dictionary<string, object>();
				details["message"] = e.Message;
				details["type"] = "GraphMethodException";
				details["code"] = 100;
				Dictionary<string, object> answer = new Dictionary<string, object>();
				answer["error"] = details;
				result = new FBResult(JsonText.Encode(answer), e.Message);
			}

			if (callback != null)
			{
				callback(result);
			}
		});
	}

	class GraphException : Exception
	{
		public GraphException(string message) : base(message)
		{
		}
	}

	static Dictionary<string, object> Answer(string query)
	{
		if (!IsLoggedIn)
		{
			throw new GraphException("An active access token must be used to query information about the current user.");
		}

		string error;
		Dictionary<string, object> user = ReadUserFile(out error);
		if (user == null)
		{
			throw new GraphException(error);
		}

		string path = query ?? string.Empty;
		string fields = null;
		int questionMark = path.IndexOf('?');
		if (questionMark >= 0)
		{
			foreach (string parameter in path.Substring(questionMark + 1).Split('&'))
			{
				if (parameter.StartsWith("fields=", StringComparison.Ordinal))
				{
					fields = Uri.UnescapeDataString(parameter.Substring("fields=".Length));
				}
			}
			path = path.Substring(0, questionMark);
		}

		string[] segments = path.Trim('/').Split('/');
		Dictionary<string, object> person = FindPerson(user, segments[0]);
		if (person == null)
		{
			throw new GraphException("Unsupported get request. Object with ID '" + segments[0] + "' does not exist.");
		}

		if (segments.Length == 1)
		{
			return Node(person, fields ?? "id,name");
		}

		if (segments.Length == 2 && person == user)
		{
			if (segments[1] == "permissions")
			{
				List<object> data = new List<object>();
				AddPermissions(data, user, "permissions", "granted", new List<object> { "public_profile" });
				AddPermissions(data, user, "declined", "declined", new List<object>());
				return Data(data);
			}

			if (segments[1] == "friends")
			{
				List<object> data = new List<object>();
				foreach (Dictionary<string, object> friend in Friends(user))
				{
					data.Add(Node(friend, "id,name"));
				}
				return Data(data);
			}
		}

		throw new GraphException("Unknown path components: /" + path.Trim('/'));
	}

	static Dictionary<string, object> ReadUserFile(out string error)
	{
		error = null;
		string path = Environment.GetEnvironmentVariable("FACEBOOK_USER_FILE");

		if (string.IsNullOrEmpty(path))
		{
			error = "No Facebook user: FACEBOOK_USER_FILE is not set.";
			return null;
		}

		if (!File.Exists(path))
		{
			error = "No Facebook user: " + path + " does not exist.";
			return null;
		}

		Dictionary<string, object> user = JsonExtensions.dictionaryFromJson(File.ReadAllText(path));
		if (user == null || string.IsNullOrEmpty(Text(user, "id")))
		{
			error = "No Facebook user: " + path + " is not a JSON object with an \"id\".";
			return null;
		}
		return user;
	}

	static Dictionary<string, object> FindPerson(Dictionary<string, object> user, string id)
	{
		if (id == "me" || id == Text(user, "id"))
		{
			return user;
		}
		return Friends(user).FirstOrDefault(f => Text(f, "id") == id);
	}

	static IEnumerable<Dictionary<string, object>> Friends(Dictionary<string, object> user)
	{
		object friends;
		user.TryGetValue("friends", out friends);
		return (friends as List<object> ?? new List<object>()).OfType<Dictionary<string, object>>();
	}

	/// <summary>
	/// The requested fields of a person: id, name and picture (any modifiers such as
	/// picture.type(square).width(50) are accepted); other fields are left out.
	/// </summary>
	static Dictionary<string, object> Node(Dictionary<string, object> person, string fields)
	{
		Dictionary<string, object> node = new Dictionary<string, object>();
		foreach (string field in fields.Split(','))
		{
			string name = field.Trim();
			if (name == "id" || name == "name")
			{
				node[name] = Text(person, name);
			}
			else if (name == "picture" || name.StartsWith("picture.", StringComparison.Ordinal))
			{
				string url = Text(person, "picture");
				Dictionary<string, object> picture = new Dictionary<string, object>();
				picture["is_silhouette"] = url == null;
				if (url != null)
				{
					picture["url"] = url;
				}
				node["picture"] = Data(picture);
			}
		}

		if (!node.ContainsKey("id"))
		{
			node["id"] = Text(person, "id");
		}
		return node;
	}

	static void AddPermissions(List<object> data, Dictionary<string, object> user, string key, string status, List<object> byDefault)
	{
		object value;
		List<object> permissions = user.TryGetValue(key, out value) ? value as List<object> : byDefault;
		foreach (object permission in permissions ?? byDefault)
		{
			Dictionary<string, object> entry = new Dictionary<string, object>();
			entry["permission"] = permission as string;
			entry["status"] = status;
			data.Add(entry);
		}
	}

	static Dictionary<string, object> Data(object data)
	{
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["data"] = data;
		return answer;
	}

	/// <summary>
	/// A string or number field as text; null when missing.
	/// </summary>
	static string Text(Dictionary<string, object> dic, string key)
	{
		object value;
		if (dic.TryGetValue(key, out value) && value != null && !(value is Dictionary<string, object>) && !(value is List<object>))
		{
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		return null;
	}
}
