namespace CaldeLia.ShiftAltG.Data.Service {

	/// <summary>
	/// response codes 
	/// </summary>
	public enum ResponseCode {
		/// <summary>
		/// operation was successful
		/// </summary>
		Success,

		/// <summary>
		/// operation failed
		/// </summary>
		Failed,

		/// <summary>
		/// user is banned
		/// </summary>
		Banned
	}

	/// <summary>
	/// generic response wrapper
	/// </summary>
	public class ServerResponse {
		/// <summary>
		/// success code
		/// </summary>
		public ResponseCode Code { get; set; }
	}
}
