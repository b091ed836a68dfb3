// Stands in for the MiniJSON library: parsing is handed on to System.Text.Json and the result is
// given in MiniJSON's shapes: objects Dictionary<string, object>, arrays List<object>, integers
// long, other numbers double, strings, booleans and null.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return ToObject(doc.RootElement);
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dic[p.Name] = ToObject(p.Value);
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64(out l))
					return l;
				return e.GetDouble();
			case JsonValueKind.String:
				return e.GetString();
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
