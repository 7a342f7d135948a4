/*
 * Deserialize parses the whole text with System.Text.Json and converts the tree recursively
 * through Value before the document is disposed, so nothing returned refers to it.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Spine {
	// Parses JSON into Dictionary<string, object>, List<object>, string, long, double, bool or null.
	public class Json {
		public static object Deserialize (string json) {
			using(JsonDocument document = JsonDocument.Parse(json)) {
				return Value(document.RootElement);
			}
		}

		static object Value (JsonElement e) {
			switch(e.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> o = new Dictionary<string, object>();
					// With a duplicate key, the later value wins.
					foreach(JsonProperty p in e.EnumerateObject()) o[p.Name] = Value(p.Value);
					return o;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach(JsonElement item in e.EnumerateArray()) list.Add(Value(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					// Whole numbers that fit in a long stay exact: 42 gives long 42, while 4.5 or
					// 10000000000000000000 give a double.
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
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
