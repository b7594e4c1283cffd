// stand-in for the Unity engine: collision shape (nothing is simulated)
namespace UnityEngine {

    /// <summary>
    /// collision shape of a game object
    /// </summary>
    public class Collider : Component {
    }
}
