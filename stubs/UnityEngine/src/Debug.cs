// stand-in for the Unity engine: console log
using System;

namespace UnityEngine {

    /// <summary>
    /// writes log messages to standard output
    /// </summary>
    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }
}
