// stand-in for the Unity engine: input the host sets before a frame
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// input state; the host sets touches, scroll, keys and mouse buttons, which stay until it changes them,
    /// but for ended touches, which are gone after their frame
    /// </summary>
    public static class Input {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> lastkeys = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly HashSet<int> lastbuttons = new HashSet<int>();

        public static Touch[] touches { get; private set; } = new Touch[0];

        public static Vector2 mouseScrollDelta { get; set; }

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// true in the first frame a key is held
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastkeys.Contains(key);

        /// <summary>
        /// true in the first frame a mouse button is held
        /// </summary>
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button) && !lastbuttons.Contains(button);

        /// <summary>
        /// holds or releases a key (for the host)
        /// </summary>
        public static void SetKey(KeyCode key, bool held) {
            if(held)
                keys.Add(key);
            else keys.Remove(key);
        }

        /// <summary>
        /// puts these fingers down (Began when new, else Moved); with none, lifts the fingers down (Ended) (for the host)
        /// </summary>
        public static void SetTouches(params Vector2[] points) {
            Touch[] last = touches;
            touches = points.Length == 0 ? last.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray()
                : points.Select((p, i) => new Touch { position = p, phase = i < last.Length ? TouchPhase.Moved : TouchPhase.Began }).ToArray();
        }

        /// <summary>
        /// holds or releases a mouse button (for the host)
        /// </summary>
        public static void SetMouseButton(int button, bool held) {
            if(held)
                buttons.Add(button);
            else buttons.Remove(button);
        }

        internal static void EndFrame() {
            touches = touches.Where(t => t.phase != TouchPhase.Ended).ToArray();
            lastkeys.Clear();
            lastkeys.UnionWith(keys);
            lastbuttons.Clear();
            lastbuttons.UnionWith(buttons);
        }

        internal static void Reset() {
            keys.Clear();
            buttons.Clear();
            EndFrame();
            touches = new Touch[0];
            mouseScrollDelta = Vector2.zero;
        }
    }
}
