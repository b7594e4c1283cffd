namespace CaldeLia.Core.Logs {

	/// <summary>
	/// type of a log message
	/// </summary>
	public enum MessageType {
		/// <summary>
		/// debug output
		/// </summary>
		Debug,

		/// <summary>
		/// information
		/// </summary>
		Info,

		/// <summary>
		/// warning
		/// </summary>
		Warning,

		/// <summary>
		/// error
		/// </summary>
		Error
	}
}
