// Stand-in for the Prime31 plugins' JSON helper (Prime31.JsonExtensions): dictionaryFromJson
// parses a JSON object with the same parser as Prime31.Json.jsonDecode.
using System.Collections.Generic;

namespace Prime31
{
	public static class JsonExtensions
	{
		/// <summary>
		/// Returns null when the text is not valid JSON or is not a JSON object.
		/// </summary>
		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			return JsonText.Decode(json) as Dictionary<string, object>;
		}
	}
}
