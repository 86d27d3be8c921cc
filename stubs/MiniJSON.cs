// Stand-in for the MiniJSON parser script that CaptionsDataProvider calls. The parsing is handed on
// to System.Text.Json; objects come back as Hashtable, arrays as ArrayList, numbers as double.
using System.Collections;
using System.Text.Json;

public class MiniJSON {
	/// <summary>
	/// Text that is not JSON gives null.
	/// </summary>
	public static object JsonDecode(string json) {
		try {
			using(JsonDocument document = JsonDocument.Parse(json)) {
				return ToValue(document.RootElement);
			}
		} catch(JsonException) {
			return null;
		}
	}

	static object ToValue(JsonElement element) {
		switch(element.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach(JsonProperty property in element.EnumerateObject()) {
				table[property.Name] = ToValue(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach(JsonElement item in element.EnumerateArray()) {
				list.Add(ToValue(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
