// stand-in for the Unity engine: loading of assets
namespace UnityEngine {

    /// <summary>
    /// assets the host registered with Engine.AddResource
    /// </summary>
    public static class Resources {

        /// <summary>
        /// asset registered under the path, null if none or of another type
        /// </summary>
        public static T Load<T>(string path) where T : Object => Engine.resources.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}
