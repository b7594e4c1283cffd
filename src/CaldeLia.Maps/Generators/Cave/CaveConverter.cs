using CaldeLia.Core.Random;
using CaldeLia.Math;
using CaldeLia.Maps.Cells.Cave;

namespace CaldeLia.Maps.Generators.Cave {

	/// <summary>
	/// converts generated caves to cave cells
	/// </summary>
	public class CaveConverter {

		/// <summary>
		/// open (true) cells become open cave cells, the others walls; no cell gets an entity, so <paramref name="rng"/> is not used
		/// </summary>
		public Map<CaveCell> Convert(Map<bool> map, RNG rng) {
			Map<CaveCell> cave = new Map<CaveCell>(map.Width, map.Height);
			foreach(Vector2i cell in map.Cells())
				cave[cell.X, cell.Y] = new CaveCell { IsWall = !map[cell.X, cell.Y] };
			return cave;
		}
	}
}
