// stand-in for the Unity engine: sound source (no sound device: silent)
namespace UnityEngine {

    /// <summary>
    /// sound source
    /// </summary>
    public class AudioSource : Behaviour {

        /// <summary>
        /// plays a clip at a point; silent here
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
        }
    }
}
