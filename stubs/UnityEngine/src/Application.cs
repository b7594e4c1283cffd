// stand-in for the Unity engine: the running application
namespace UnityEngine {

    /// <summary>
    /// the running application
    /// </summary>
    public static class Application {

        /// <summary>
        /// asks the host to end the run (sets Engine.HasQuit)
        /// </summary>
        public static void Quit() {
            Engine.HasQuit = true;
        }
    }
}
