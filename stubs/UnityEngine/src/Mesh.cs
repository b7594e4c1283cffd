// stand-in for the Unity engine: triangle mesh
namespace UnityEngine {

    /// <summary>
    /// triangle mesh with per vertex data
    /// </summary>
    public class Mesh : Object {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
    }
}
