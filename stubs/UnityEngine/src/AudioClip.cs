// stand-in for the Unity engine: sound (a blank asset)
namespace UnityEngine {

    /// <summary>
    /// sound
    /// </summary>
    public class AudioClip : Object {
    }
}
