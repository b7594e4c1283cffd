// stand-in for the Unity engine: surface look of a mesh (a blank asset)
namespace UnityEngine {

    /// <summary>
    /// surface look of a mesh
    /// </summary>
    public class Material : Object {
    }
}
