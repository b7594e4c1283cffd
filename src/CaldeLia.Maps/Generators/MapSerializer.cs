using System.Collections.Generic;
using System.IO;
using System.Linq;
using CaldeLia.Math;

namespace CaldeLia.Maps.Generators {

	/// <summary>
	/// stores maps as text: first line width and height, then one line a cell, row by row, its parameters joined by commas
	/// </summary>
	public abstract class MapSerializer<T> : IMapSerializer<T> {

		/// <summary>
		/// parameters describing a cell
		/// </summary>
		protected abstract IEnumerable<string> SerializeCell(T cell);

		/// <summary>
		/// creates a cell from its parameters
		/// </summary>
		protected abstract T DeserializeCell(string[] parameters);

		/// <inheritdoc />
		public Map<T> Load(Stream stream) {
			using(StreamReader reader = new StreamReader(stream, leaveOpen: true)) {
				int[] size = reader.ReadLine().Split(',').Select(int.Parse).ToArray();
				Map<T> map = new Map<T>(size[0], size[1]);
				foreach(Vector2i cell in map.Cells())
					map[cell.X, cell.Y] = DeserializeCell(reader.ReadLine().Split(','));
				return map;
			}
		}

		/// <inheritdoc />
		public void Save(Map<T> map, Stream stream) {
			using(StreamWriter writer = new StreamWriter(stream, leaveOpen: true)) {
				writer.WriteLine($"{map.Width},{map.Height}");
				foreach(Vector2i cell in map.Cells())
					writer.WriteLine(string.Join(",", SerializeCell(map[cell.X, cell.Y])));
			}
		}
	}
}
