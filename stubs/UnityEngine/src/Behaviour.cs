// stand-in for the Unity engine: component that can be switched off
namespace UnityEngine {

    /// <summary>
    /// component that can be enabled and disabled
    /// </summary>
    public class Behaviour : Component {
        internal bool on = true;

        /// <summary>
        /// a disabled behaviour gets no updates; switching runs OnEnable or OnDisable
        /// </summary>
        public bool enabled {
            get => on;
            set {
                if(on == value)
                    return;
                on = value;
                if(owner != null)
                    Engine.Sync(owner, false);
            }
        }
    }
}
