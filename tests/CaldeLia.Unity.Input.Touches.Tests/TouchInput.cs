using System.Linq;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Tests {

    /// <summary>
    /// behaviour feeding the touches of each frame to a touch manager, as the game's input does
    /// </summary>
    public class TouchInput : MonoBehaviour {
        public TouchManager Manager { get; } = new TouchManager();

        void Update() {
            Manager.Process(UnityEngine.Input.touches);
        }

        /// <summary>
        /// runs a frame with these fingers down (Began when new, else Moved); no fingers lifts the
        /// fingers down for one frame (Ended), then runs a frame without touches
        /// </summary>
        public static void Frame(params Vector2[] fingers) {
            Touch[] last = UnityEngine.Input.touches;
            if(fingers.Length == 0) {
                UnityEngine.Input.touches = last.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray();
                Engine.Frame();
            }
            UnityEngine.Input.touches = fingers.Select((p, i) => new Touch { position = p, phase = i < last.Length ? TouchPhase.Moved : TouchPhase.Began }).ToArray();
            Engine.Frame();
        }
    }
}
