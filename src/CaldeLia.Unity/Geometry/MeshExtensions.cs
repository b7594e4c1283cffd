/*
 * Computes a tangent for each vertex of a mesh from its positions, normals, UVs and triangle
 * indices, and writes them back into the mesh. Each triangle's texture-space directions are summed
 * onto its three vertices, then each vertex's sum is made perpendicular to its normal, with a
 * handedness sign kept in w. Normals and UVs must have at least one entry per vertex, as
 * MeshCreator.Create sets before calling this.
 */
using UnityEngine;

namespace CaldeLia.Unity.Geometry {

    /// <summary>
    /// implements extensions for mesh class
    /// </summary>
    public static class MeshExtensions {

        /// <summary>
        /// calculate tangents
        /// </summary>
        /// <param name="mesh">mesh to process</param>
        public static void GenerateTangents(this Mesh mesh) {
            int vertexCount = mesh.vertexCount;
            Vector3[] verts = mesh.vertices;
            Vector3[] normals = mesh.normals;
            Vector2[] texcoords = mesh.uv;
            int[] triangles = mesh.triangles;
            // Integer division drops a trailing partial triangle; seven indices give two
            // triangles.
            int triangleCount = triangles.Length / 3;

            Vector4[] tangents = new Vector4[vertexCount];

            // tan1 sums the U direction and tan2 the V direction over every triangle sharing a
            // vertex.
            Vector3[] tan1 = new Vector3[vertexCount];
            Vector3[] tan2 = new Vector3[vertexCount];

            int counter = 0;
            for(int i = 0; i < triangleCount; ++i) {
                int i1 = triangles[counter];
                int i2 = triangles[counter + 1];
                int i3 = triangles[counter + 2];

                Vector3 v1 = verts[i1];
                Vector3 v2 = verts[i2];
                Vector3 v3 = verts[i3];

                Vector2 w1 = texcoords[i1];
                Vector2 w2 = texcoords[i2];
                Vector2 w3 = texcoords[i3];

                float x1 = v2.x - v1.x;
                float x2 = v3.x - v1.x;
                float y1 = v2.y - v1.y;
                float y2 = v3.y - v1.y;
                float z1 = v2.z - v1.z;
                float z2 = v3.z - v1.z;

                float s1 = w2.x - w1.x;
                float s2 = w3.x - w1.x;
                float t1 = w2.y - w1.y;
                float t2 = w3.y - w1.y;

                // Inverse of the UV determinant; for UV deltas (1,0) and (0,1) it is 1.
                float r = 1.0f / (s1 * t2 - s2 * t1);

                Vector3 sDir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
                Vector3 tDir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);

                tan1[i1] += sDir;
                tan1[i2] += sDir;
                tan1[i3] += sDir;

                tan2[i1] += tDir;
                tan2[i2] += tDir;
                tan2[i3] += tDir;

                counter += 3;
            }

            for(int i = 0; i < vertexCount; ++i) {
                Vector3 n = normals[i];
                Vector3 t = tan1[i];

                // Normalizes n and turns t into a unit vector perpendicular to it.
                Vector3.OrthoNormalize(ref n, ref t);
                tangents[i].x = t.x;
                tangents[i].y = t.y;
                tangents[i].z = t.z;

                // A sign of -1 means the normal-tangent cross product points against the summed V
                // direction.
                tangents[i].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[i]) < 0.0f) ? -1.0f : 1.0f;
            }

            mesh.tangents = tangents;
        }

    }

}
