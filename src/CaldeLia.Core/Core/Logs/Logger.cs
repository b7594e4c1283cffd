using System;

namespace CaldeLia.Core.Logs {

	/// <summary>
	/// hands log messages to the registered handlers
	/// </summary>
	public static class Logger {

		/// <summary>
		/// called for every message with type, sender, message and details
		/// </summary>
		public static event Action<MessageType, string, string, string> Message;

		static void Log(MessageType type, object sender, string message, string details) {
			Message?.Invoke(type, sender?.GetType().Name, message, details);
		}

		/// <summary>
		/// logs a debug message
		/// </summary>
		/// <param name="sender">sender of the message</param>
		/// <param name="message">message</param>
		public static void Debug(object sender, string message) {
			Log(MessageType.Debug, sender, message, null);
		}

		/// <summary>
		/// logs an information
		/// </summary>
		/// <param name="sender">sender of the message</param>
		/// <param name="message">message</param>
		/// <param name="details">details</param>
		public static void Info(object sender, string message, string details = null) {
			Log(MessageType.Info, sender, message, details);
		}

		/// <summary>
		/// logs a warning
		/// </summary>
		/// <param name="sender">sender of the message</param>
		/// <param name="message">message</param>
		public static void Warning(object sender, string message) {
			Log(MessageType.Warning, sender, message, null);
		}

		/// <summary>
		/// logs an error
		/// </summary>
		/// <param name="sender">sender of the message</param>
		/// <param name="message">message</param>
		/// <param name="exception">cause of the error</param>
		public static void Error(object sender, string message, Exception exception) {
			Log(MessageType.Error, sender, message, exception?.ToString());
		}
	}
}
