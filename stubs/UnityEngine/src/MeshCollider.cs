// stand-in for the Unity engine: collision shape from a mesh
namespace UnityEngine {

    /// <summary>
    /// collision shape given by a mesh
    /// </summary>
    public class MeshCollider : Collider {
        public Mesh sharedMesh { get; set; }
    }
}
