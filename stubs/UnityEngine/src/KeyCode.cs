// stand-in for the Unity engine: the keys the project reads
namespace UnityEngine {

    /// <summary>
    /// keys, with unity's numbers
    /// </summary>
    public enum KeyCode {
        Comma = 44,
        Minus = 45,
        Period = 46,
        PageUp = 280,
        PageDown = 281
    }
}
