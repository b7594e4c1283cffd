// stand-in for the Unity engine: scene loading
namespace UnityEngine.SceneManagement {

    /// <summary>
    /// loads scenes the host registered with Engine.AddScene
    /// </summary>
    public static class SceneManager {

        /// <summary>
        /// removes every root object of the scene and runs the scene's builder
        /// </summary>
        public static void LoadScene(string sceneName) {
            if(!Engine.scenes.TryGetValue(sceneName, out System.Action build)) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            Engine.Clear();
            build();
        }
    }
}
