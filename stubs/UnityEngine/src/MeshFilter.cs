// stand-in for the Unity engine: mesh of a game object
namespace UnityEngine {

    /// <summary>
    /// holds the mesh of a game object
    /// </summary>
    public class MeshFilter : Component {
        Mesh shared;

        public Mesh mesh { get => shared; set => shared = value; }

        public Mesh sharedMesh { get => shared; set => shared = value; }
    }
}
