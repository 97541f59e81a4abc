// The game's client for its account service: fetches an api.php answer and reads its JSON object
// into keys and values (a value that is not a string keeps its JSON text). Parsing is handed on to
// System.Text.Json.
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using IxlaVel.Gaming.Engine;

namespace JsonServiceParser
{
	public static class ServiceResult
	{
		#region Methods (Public)
		/// <summary>
		/// Downloads url and returns the answer's JSON object.
		/// </summary>
		public static IDictionary<string, string> GetData(string url)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			using WebClient client = new WebClient();
			string data = client.DownloadString(url);
			MyDebug.Log("ServiceResult::GetData ==> " + data);
			
			using (JsonDocument document = JsonDocument.Parse(data))
			{
				foreach (JsonProperty property in document.RootElement.EnumerateObject())
				{
					if (property.Value.ValueKind == JsonValueKind.String)
						result[property.Name] = property.Value.GetString();
					else
						result[property.Name] = property.Value.GetRawText();
				}
			}
			return result;
		}
		#endregion
	}
}
