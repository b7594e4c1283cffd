// stand-in for the Unity engine: audio mixer group
namespace UnityEngine.Audio {

    /// <summary>
    /// group of an audio mixer
    /// </summary>
    public class AudioMixerGroup : Object {
    }
}
