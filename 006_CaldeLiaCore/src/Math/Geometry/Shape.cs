using System.Collections.Generic;

namespace CaldeLia.Math.Geometry {

	/// <summary>
	/// creates basic shapes
	/// </summary>
	public static class Shape {

		/// <summary>
		/// for each face: its flag, the axis of its normal, the normal's sign and the two axes along the face (u x v is the normal)
		/// </summary>
		static readonly (Direction3 face, int axis, int sign, int u, int v)[] faces = {
			(Direction3.East, 0, 1, 1, 2), (Direction3.West, 0, -1, 2, 1),
			(Direction3.Top, 1, 1, 2, 0), (Direction3.Bottom, 1, -1, 0, 2),
			(Direction3.North, 2, 1, 0, 1), (Direction3.South, 2, -1, 1, 0)
		};

		/// <summary>
		/// a box centred at the modifier's position with only the faces the modifier names; faces point outward
		/// </summary>
		public static GeometryData Box(float width, float height, float depth, ShapeModifier modifier) {
			float[] half = { width * 0.5f, height * 0.5f, depth * 0.5f };
			List<float> coordinates = new List<float>(), textures = new List<float>(), normals = new List<float>();
			List<int> indices = new List<int>();
			foreach(var face in faces) {
				if((modifier.Faces & face.face) == 0)
					continue;
				int start = coordinates.Count / 3;
				// corners run (-u,-v), (+u,-v), (+u,+v), (-u,+v)
				for(int corner = 0; corner < 4; ++corner) {
					int du = corner == 1 || corner == 2 ? 1 : -1, dv = corner >= 2 ? 1 : -1;
					float[] point = { modifier.X, modifier.Y, modifier.Z }, normal = new float[3];
					point[face.axis] += face.sign * half[face.axis];
					point[face.u] += du * half[face.u];
					point[face.v] += dv * half[face.v];
					normal[face.axis] = face.sign;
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
