using System.Text.Json;

namespace CaldeLia.Japi.Json {

	/// <summary>
	/// reads and writes json
	/// </summary>
	public static class JSON {

		/// <summary>
		/// writes an object to a json string
		/// </summary>
		/// <param name="data">object to write</param>
		public static string WriteString(object data) {
			return JsonSerializer.Serialize(data, data.GetType());
		}

		/// <summary>
		/// reads an object from a json string
		/// </summary>
		/// <param name="json">json string</param>
		public static T Read<T>(string json) {
			return JsonSerializer.Deserialize<T>(json);
		}
	}
}
