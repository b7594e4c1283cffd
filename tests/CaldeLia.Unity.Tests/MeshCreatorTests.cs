/*
 * Builds a unit quad with MeshCreator and checks the created mesh's name, vertices and triangles
 * and the tangents it computes, whose w gives the handedness.
 */
using CaldeLia.Unity.Geometry;
using UnityEngine;
using Xunit;

namespace CaldeLia.Unity.Tests {

    public class MeshCreatorTests {

        /// <summary>
        /// unit quad in the xy plane facing +z, its uv following x and y (v mirrored if asked)
        /// </summary>
        static Mesh Quad(bool mirrored) {
            MeshCreator creator = new MeshCreator();
            // The corners run counterclockwise seen from +z, the side the normal faces, and the
            // two triangles share the diagonal from 0 to 2.
            foreach(Vector2 corner in new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) })
                creator.AddData(corner, new Vector2(corner.x, mirrored ? 1 - corner.y : corner.y), Vector3.forward);
            creator.AddFaces(0, 1, 2, 0, 2, 3);
            return creator.Create("quad");
        }

        [Fact]
        public void CreateBuildsMeshWithOneUnitTangentPerVertex() {
            Mesh mesh = Quad(false);

            Assert.Equal("quad", mesh.name);
            Assert.Equal(4, mesh.vertexCount);
            Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
            Assert.Equal(4, mesh.tangents.Length);
            foreach(Vector4 tangent in mesh.tangents) {
                // Since u grows along x, every tangent is the unit x axis.
                Assert.Equal(1f, tangent.x, 5);
                Assert.Equal(0f, tangent.y, 5);
                Assert.Equal(0f, tangent.z, 5);
                Assert.Equal(1f, tangent.w);
            }
        }

        [Fact]
        public void MirroredUvGivesNegativeHandedness() {
            // Flipping v mirrors the uv layout against the normal, so w becomes -1.
            Assert.All(Quad(true).tangents, tangent => Assert.Equal(-1f, tangent.w));
        }
    }
}
