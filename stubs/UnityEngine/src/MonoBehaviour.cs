// stand-in for the Unity engine: base of the project's scripts
namespace UnityEngine {

    /// <summary>
    /// script component; the engine calls its OnEnable, Start, Update and OnDisable found by name
    /// </summary>
    public class MonoBehaviour : Behaviour {
        internal bool enablecalled;
        internal bool started;
    }
}
