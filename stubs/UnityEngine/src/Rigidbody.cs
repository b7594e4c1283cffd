// stand-in for the Unity engine: physical body (the host sets its motion)
namespace UnityEngine {

    /// <summary>
    /// physical body; nothing is simulated, the host sets velocity
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
    }
}
