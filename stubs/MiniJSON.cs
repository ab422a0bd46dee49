// Stand-in for MiniJSON (not served): Json.Deserialize hands on to System.Text.Json and returns what the
// callers cast: Dictionary<string, object>, List<object>, string, long, double, bool or null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		public static object Deserialize(string json) {
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return convert(document.RootElement);
			}
		}

		private static object convert(JsonElement element) {
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				return element.EnumerateObject().ToDictionary(p => p.Name, p => convert(p.Value));
			case JsonValueKind.Array:
				return element.EnumerateArray().Select(convert).ToList();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.TryGetInt64(out long whole) ? whole : (object)element.GetDouble();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return element.GetBoolean();
			default:
				return null;
			}
		}
	}
}
