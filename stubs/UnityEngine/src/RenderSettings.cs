// stand-in for the Unity engine: scene render settings (no renderer here)
namespace UnityEngine {

    /// <summary>
    /// scene render settings
    /// </summary>
    public static class RenderSettings {
        public static Color ambientLight { get; set; }
    }
}
