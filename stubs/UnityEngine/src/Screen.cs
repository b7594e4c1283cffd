// stand-in for the Unity engine: screen size
namespace UnityEngine {

    /// <summary>
    /// screen in pixels (800 x 600 unless the host sets it)
    /// </summary>
    public static class Screen {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 600;
        public static int sleepTimeout { get; set; }
    }
}
