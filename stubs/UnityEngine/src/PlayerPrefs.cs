// stand-in for the Unity engine: player settings (kept in memory)
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>
    /// player settings kept in memory
    /// </summary>
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) {
            prefs[key] = value;
        }
    }
}
