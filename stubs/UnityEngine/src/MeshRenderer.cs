// stand-in for the Unity engine: draws a mesh (no renderer here)
namespace UnityEngine {

    /// <summary>
    /// draws the mesh of its object with a material
    /// </summary>
    public class MeshRenderer : Component {
        public Material material { get; set; }
    }
}
