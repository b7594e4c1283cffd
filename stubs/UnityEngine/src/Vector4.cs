// stand-in for the Unity engine: 4d vector (mesh tangents)
namespace UnityEngine {

    /// <summary>
    /// 4d vector
    /// </summary>
    public struct Vector4 {
        public float x;
        public float y;
        public float z;
        public float w;
    }
}
