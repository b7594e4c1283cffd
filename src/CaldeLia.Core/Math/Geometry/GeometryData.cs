using System.Collections.Generic;
using System.Linq;

namespace CaldeLia.Math.Geometry {

	/// <summary>
	/// mesh data: flat coordinates (xyz), textures (uv), normals (xyz) and triangle indices
	/// </summary>
	public class GeometryData {

		/// <summary>
		/// creates geometry data
		/// </summary>
		public GeometryData(float[] coordinates, float[] textures, float[] normals, int[] faces) {
			Coordinates = coordinates;
			Textures = textures;
			Normals = normals;
			Faces = faces;
		}

		/// <summary>
		/// vertex positions, three values a vertex
		/// </summary>
		public float[] Coordinates { get; }

		/// <summary>
		/// texture coordinates, two values a vertex
		/// </summary>
		public float[] Textures { get; }

		/// <summary>
		/// vertex normals, three values a vertex
		/// </summary>
		public float[] Normals { get; }

		/// <summary>
		/// vertex indices, three a triangle
		/// </summary>
		public int[] Faces { get; }

		/// <summary>
		/// joins geometries; the indices of each follow the vertices before it
		/// </summary>
		public static GeometryData Combine(params GeometryData[] data) {
			List<int> faces = new List<int>();
			int offset = 0;
			foreach(GeometryData item in data) {
				faces.AddRange(item.Faces.Select(f => f + offset));
				offset += item.Coordinates.Length / 3;
			}
			return new GeometryData(data.SelectMany(d => d.Coordinates).ToArray(), data.SelectMany(d => d.Textures).ToArray(), data.SelectMany(d => d.Normals).ToArray(), faces.ToArray());
		}

		/// <summary>
		/// a copy moved by (x, y, z)
		/// </summary>
		public GeometryData Translate(float x, float y, float z) {
			float[] offset = { x, y, z };
			return new GeometryData(Coordinates.Select((c, i) => c + offset[i % 3]).ToArray(), Textures, Normals, Faces);
		}
	}
}
