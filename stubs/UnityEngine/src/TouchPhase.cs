// stand-in for the Unity engine: phase of a touch
namespace UnityEngine {

    /// <summary>
    /// phase of a touch
    /// </summary>
    public enum TouchPhase {
        Began,
        Moved,
        Ended
    }
}
