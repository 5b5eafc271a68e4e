// Stand-in for the Prime31 plugins' JSON helper (Prime31.Json): jsonDecode turns JSON text into
// Dictionary<string, object> / List<object> / long / double / bool / string / null. The parsing is
// handed on to System.Text.Json; JsonText below is the one parser that Prime31.JsonExtensions and
// Facebook.MiniJSON.Json use too.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		/// <summary>
		/// Returns null when the text is null or not valid JSON.
		/// </summary>
		public static object jsonDecode(string json)
		{
			return JsonText.Decode(json);
		}
	}

	/// <summary>
	/// The shared parser: whole numbers come back as long, other numbers as double.
	/// </summary>
	internal static class JsonText
	{
		public static object Decode(string json)
		{
			if (json == null)
			{
				return null;
			}

			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return Convert(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes dictionaries, lists, numbers, bools, strings and null back out as JSON.
		/// </summary>
		public static string Encode(object value, bool indented = false)
		{
			return JsonSerializer.Serialize(value, indented ? s_Indented : s_Plain);
		}

		// Only HTML-sensitive escaping is relaxed, so text such as "don't" stays readable.
		static readonly JsonSerializerOptions s_Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly JsonSerializerOptions s_Indented = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };

		static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dic = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						// A repeated key keeps its last value.
						dic[property.Name] = Convert(property.Value);
					}
					return dic;

				case JsonValueKind.Array:
					List<object> list = new List<object>(element.GetArrayLength());
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(Convert(item));
					}
					return list;

				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
					{
						return whole;
					}
					return element.GetDouble();

				case JsonValueKind.String:
					return element.GetString();

				case JsonValueKind.True:
					return true;

				case JsonValueKind.False:
					return false;

				default:
					return null;
			}
		}
	}
}
