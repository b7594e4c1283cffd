// stand-in for the Unity engine: mesh of a game object
namespace UnityEngine {

    /// <summary>
    /// holds the mesh of a game object
    /// </summary>
    public class MeshFilter : Component {
        public Mesh mesh { get; set; }
    }
}
