// The game's small JSON reader: turns JSON text into Dictionary<string, object>, List<object>,
// string, long, double, bool and null. Parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace IxlaVelMiniJSON
{
	public static class Json
	{
		#region Methods (Public)
		/// <summary>
		/// Returns the value the text holds.
		/// </summary>
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return ToValue(document.RootElement);
			}
		}
		#endregion
		
		#region Methods (Private)
		static object ToValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = ToValue(property.Value);
					return table;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(ToValue(item));
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
		#endregion
	}
}
