/*
 * Builds one cell and two door frames, then checks which material meshes come out, where their
 * vertices lie, and that every triangle winds towards its vertex normal; clearing leaves no
 * meshes.
 */
using System.Linq;
using CaldeLia.Maps.Generators.Geometry;
using CaldeLia.Math;
using UnityEngine;
using Xunit;

public class RetroCellGeneratorTests {
	[Fact]
	public void RetroCellGenerator_BuildsOneMeshPerMaterialFacingItsNormals() {
		RetroCellGenerator generator = new RetroCellGenerator(2);
		generator.AddCell(new Vector3(4, 0, 6), Direction2.West | Direction2.North, Direction2.None);
		generator.AddDoorFrame(new Vector3(0, 0, 0), Direction2.East | Direction2.West);
		generator.AddDoorFrame(new Vector3(10, 0, 0), Direction2.North);
		Mesh[] meshes = generator.CreateMeshes().ToArray();
		Assert.Equal(new[] { "bricks", "ceiling", "floor" }, meshes.Select(m => m.name).OrderBy(n => n));
		// With cell size 2, the cell placed at (4, 0, 6) covers x 4 to 6 and z 6 to 8, so all
		// floor vertices lie in that square at height 0.
		Assert.All(meshes.Single(m => m.name == "floor").vertices, v => Assert.True(v.y == 0 && v.x >= 4 && v.x <= 6 && v.z >= 6 && v.z <= 8));
		Mesh bricks = meshes.Single(m => m.name == "bricks");
		// two walls, then two frames of three boxes with three faces each
		Assert.Equal(8 + 2 * 36, bricks.vertices.Length);
		Assert.All(bricks.vertices.Skip(8).Take(36), v => Assert.True(v.z >= 0.4f && v.z <= 0.6f));
		Assert.All(bricks.vertices.Skip(44), v => Assert.True(v.x >= 10.4f && v.x <= 10.6f));
		foreach(Mesh mesh in meshes) {
			Vector3[] p = mesh.vertices, n = mesh.normals;
			int[] t = mesh.triangles;
			// Every quad brings four vertices and six indices, so 80 brick vertices must come with
			// 120 indices.
			Assert.Equal(p.Length / 2 * 3, t.Length);
			for(int i = 0; i < t.Length; i += 3) {
				Vector3 u = p[t[i + 1]] - p[t[i]], w = p[t[i + 2]] - p[t[i]], nn = n[t[i]];
				Assert.True((u.y * w.z - u.z * w.y) * nn.x + (u.z * w.x - u.x * w.z) * nn.y + (u.x * w.y - u.y * w.x) * nn.z > 0);
			}
		}
		generator.Clear();
		Assert.Empty(generator.CreateMeshes());
	}
}
