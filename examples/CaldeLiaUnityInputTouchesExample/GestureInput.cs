using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Example {

    /// <summary>
    /// behaviour handing each frame's touches to its touch manager
    /// </summary>
    public class GestureInput : MonoBehaviour {
        public TouchManager Manager { get; } = new TouchManager();

        void Update() {
            Manager.Process(UnityEngine.Input.touches);
        }
    }
}
