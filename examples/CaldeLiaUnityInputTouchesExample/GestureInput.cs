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

        /// <summary>
        /// one frame with these fingers down (Began when new, else Moved); no fingers lifts the
        /// fingers down for one frame (Ended), then runs a frame without touches
        /// </summary>
        public static void Frame(params Vector2[] fingers) {
            UnityEngine.Input.SetTouches(fingers);
            Engine.Frame();
            if(fingers.Length == 0)
                Engine.Frame();
        }
    }
}
