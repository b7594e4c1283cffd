// stand-in for the Unity engine: one finger on the screen
namespace UnityEngine {

    /// <summary>
    /// finger on the screen in pixels from the lower left corner
    /// </summary>
    public struct Touch {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
