using System.Collections.Generic;

namespace CaldeLia.Math.Geometry {

	/// <summary>
	/// creates basic shapes
	/// </summary>
	public static class Shape {

		/// <summary>
		/// flag of each face
		/// </summary>
		static readonly Direction3[] faces = {
			Direction3.East, Direction3.West, Direction3.Top, Direction3.Bottom, Direction3.North, Direction3.South
		};

		/// <summary>
		/// for each face: the axis of its normal, the normal's sign and the two axes along the face (u x v is the normal)
		/// </summary>
		static readonly int[][] faceaxes = {
			new[] { 0, 1, 1, 2 }, new[] { 0, -1, 2, 1 },
			new[] { 1, 1, 2, 0 }, new[] { 1, -1, 0, 2 },
			new[] { 2, 1, 0, 1 }, new[] { 2, -1, 1, 0 }
		};

		/// <summary>
		/// a box centred at the modifier's position with only the faces the modifier names; faces point outward
		/// </summary>
		public static GeometryData Box(float width, float height, float depth, ShapeModifier modifier) {
			float[] half = { width * 0.5f, height * 0.5f, depth * 0.5f };
			List<float> coordinates = new List<float>(), textures = new List<float>(), normals = new List<float>();
			List<int> indices = new List<int>();
			for(int face = 0; face < faces.Length; ++face) {
				if((modifier.Faces & faces[face]) == 0)
					continue;
				int axis = faceaxes[face][0], sign = faceaxes[face][1], u = faceaxes[face][2], v = faceaxes[face][3];
				int start = coordinates.Count / 3;
				// corners run (-u,-v), (+u,-v), (+u,+v), (-u,+v)
				for(int corner = 0; corner < 4; ++corner) {
					int du = corner == 1 || corner == 2 ? 1 : -1, dv = corner >= 2 ? 1 : -1;
					float[] point = { modifier.X, modifier.Y, modifier.Z }, normal = new float[3];
					point[axis] += sign * half[axis];
					point[u] += du * half[u];
					point[v] += dv * half[v];
					normal[axis] = sign;
					coordinates.AddRange(point);
					normals.AddRange(normal);
					textures.Add(du > 0 ? 1 : 0);
					textures.Add(dv > 0 ? 1 : 0);
				}
				indices.AddRange(new[] { start, start + 1, start + 2, start, start + 2, start + 3 });
			}
			return new GeometryData(coordinates.ToArray(), textures.ToArray(), normals.ToArray(), indices.ToArray());
		}
	}
}
