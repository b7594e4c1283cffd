using System.Collections.Generic;
using UnityEngine;

namespace CaldeLia.Unity.Geometry {

    /// <summary>
    /// tool to create meshes
    /// </summary>
    public class MeshCreator {
        /// <summary>
        /// The vertex, uv and normal lists are parallel by index; use AddData to keep their counts
        /// equal.
        /// </summary>
        private readonly List<Vector3> vertices = new List<Vector3>();
        private readonly List<Vector2> uv = new List<Vector2>();
        private readonly List<Vector3> normals = new List<Vector3>();
        /// <summary>
        /// Holds triangle indices, three per triangle, each pointing into the vertex list.
        /// </summary>
        private readonly List<int> faces = new List<int>();

        /// <summary>
        /// count of added vertices
        /// </summary>
        public int Count => vertices.Count;

        /// <summary>
        /// adds vertice
        /// </summary>
        /// <param name="vertex">vertice to add</param>
        public void AddVertice(Vector3 vertex) {
            vertices.Add(vertex);
        }

        /// <summary>
        /// adds uv data
        /// </summary>
        /// <param name="uv">coordinates to add</param>
        public void AddUV(Vector2 uv) {
            this.uv.Add(uv);
        }

        /// <summary>
        /// adds normal
        /// </summary>
        /// <param name="normal">normal to add</param>
        public void AddNormal(Vector3 normal) {
            normals.Add(normal);
        }

        /// <summary>
        /// adds vertice, uv data and normal
        /// </summary>
        /// <param name="vertex">vertice</param>
        /// <param name="uv">uv data</param>
        /// <param name="normal">normal</param>
        public void AddData(Vector3 vertex, Vector2 uv, Vector3 normal) {
            AddVertice(vertex);
            AddUV(uv);
            AddNormal(normal);
        }

        /// <summary>
        /// adds faces
        /// </summary>
        /// <param name="face">faces to add</param>
        public void AddFaces(params int[] face) {
            // Indices are appended unchecked; their count should be a multiple of three and each
            // index below Count.
            faces.AddRange(face);
        }

        /// <summary>
        /// adds faces
        /// </summary>
        /// <param name="faces">faces to add</param>
        public void AddFaces(IEnumerable<int> faces) {
            this.faces.AddRange(faces);
        }

        /// <summary>
        /// create mesh from added data
        /// </summary>
        /// <param name="name">name of the mesh</param>
        /// <returns>mesh</returns>
        public Mesh Create(string name) {
            // Vertices must be assigned before triangles, because the mesh rejects indices beyond
            // its current vertex count.
            Mesh mesh = new Mesh();
            mesh.name = name;
            mesh.vertices = vertices.ToArray();
            mesh.uv = uv.ToArray();
            mesh.normals = normals.ToArray();
            mesh.triangles = faces.ToArray();
            // Tangents are computed last, since they need the vertices, uvs, normals and triangles
            // already set.
            mesh.GenerateTangents();
            return mesh;
        }
    }

}
