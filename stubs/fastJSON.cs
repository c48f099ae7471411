// Stand-in for the fastJSON library's JSON class, handing on to System.Text.Json: objects become
// Dictionary<string, object>, arrays List<object>, whole numbers long, other numbers double.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace fastJSON
{
	public static class JSON
	{
		public static object Parse(string json)
		{
			using (var document = JsonDocument.Parse(json))
				return ToObject(document.RootElement);
		}

		public static string ToJSON(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		private static object ToObject(JsonElement element)
		{
			long number;
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					return element.EnumerateObject().ToDictionary(i => i.Name, i => ToObject(i.Value));
				case JsonValueKind.Array:
					return element.EnumerateArray().Select(ToObject).ToList();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetBoolean();
				default:
					return null;
			}
		}
	}
}
