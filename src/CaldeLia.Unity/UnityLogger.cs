/*
 * Writes a log message to the Unity console as rich text, colored and labeled by severity, with a
 * local timestamp. Info, Warning and Error go to Debug.Log, Debug.LogWarning and Debug.LogError.
 * The sender is not part of the output. Any other message type matches no case and writes nothing.
 */
using System;
using System.Text;
using CaldeLia.Core.Logs;
using UnityEngine;

namespace CaldeLia.Unity {

    /// <summary>
    /// logger output using unity debugger
    /// </summary>
    public static class UnityLogger {

        /// <summary>
        /// writes log with unity log
        /// </summary>
        /// <param name="type">message type</param>
        /// <param name="sender">sender of log message</param>
        /// <param name="message">message</param>
        /// <param name="details">details</param>
        public static void Log(MessageType type, string sender, string message, string details) {
            StringBuilder builder = new StringBuilder();
            switch(type) {
                case MessageType.Info:
                    // AppendLine ends the header with a newline, so details land on a second line
                    // in a dimmer color; the timestamp uses a 24-hour year-month-day pattern.
                    builder.AppendLine("<color=black>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Info: " + message + "</color>");
                    // Null or empty details add nothing, leaving only the header line.
                    if(!string.IsNullOrEmpty(details))
                        builder.Append("<color=grey>" + details + "</color>");
                    Debug.Log(builder.ToString());
                    break;
                case MessageType.Warning:
                    builder.AppendLine("<color=#ffa000ff>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Warning: " + message + "</color>");
                    if(!string.IsNullOrEmpty(details))
                        builder.Append("<color=#804000ff>" + details + "</color>");
                    Debug.LogWarning(builder.ToString());
                    break;
                case MessageType.Error:
                    builder.AppendLine("<color=red>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Error: " + message + "</color>");
                    if(!string.IsNullOrEmpty(details))
                        builder.Append("<color=#800000ff>" + details + "</color>");
                    Debug.LogError(builder.ToString());
                    break;
            }
        }
    }
}
