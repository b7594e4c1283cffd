// stand-in for the Unity engine: render quality (no renderer here)
namespace UnityEngine {

    /// <summary>
    /// render quality settings
    /// </summary>
    public static class QualitySettings {
        public static int antiAliasing { get; set; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) {
        }
    }
}
