// stand-in for the Unity engine: frame time
namespace UnityEngine {

    /// <summary>
    /// time of the frames Engine.Frame runs
    /// </summary>
    public static class Time {

        /// <summary>
        /// length of the current frame, scaled by timeScale
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// scaled time since the start
        /// </summary>
        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
