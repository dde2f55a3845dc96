// Stand-in for the Facebook SDK's MiniJSON reader: JSON text to Dictionary<string, object>, List<object>,
// string, long, double, bool or null (also null for text that is not JSON), by way of System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize (string json)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse (json)) {
					return Value (doc.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object Value (JsonElement e)
		{
			long n;
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ()) {
					dict [p.Name] = Value (p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				return e.EnumerateArray ().Select (Value).ToList ();
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				return e.TryGetInt64 (out n) ? (object)n : e.GetDouble ();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean ();
			default:
				return null;
			}
		}
	}
}
