// stand-in for the Unity engine: collision report (the host makes one)
namespace UnityEngine {

    /// <summary>
    /// what OnCollisionEnter gets: the collider struck and the impulse
    /// </summary>
    public class Collision {
        public Collision(Collider collider, Vector3 impulse) {
            this.collider = collider;
            this.impulse = impulse;
        }

        public Collider collider { get; }
        public Vector3 impulse { get; }
    }
}
