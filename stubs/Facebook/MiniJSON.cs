// Stand-in for the Facebook Unity SDK's JSON helper (Facebook.MiniJSON.Json): Deserialize parses
// with the same parser as Prime31.Json (objects as Dictionary<string, object>, arrays as
// List<object>, whole numbers as long, other numbers as double).
namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Returns null when the text is null or not valid JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			return Prime31.JsonText.Decode(json);
		}
	}
}
