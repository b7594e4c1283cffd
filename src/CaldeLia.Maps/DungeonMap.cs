using System.Collections.Generic;
using System.Linq;
using CaldeLia.Math;
using CaldeLia.Maps.Cells;
using CaldeLia.Maps.Cells.Dungeon;

namespace CaldeLia.Maps {

	/// <summary>
	/// dungeon map with its areas (rooms)
	/// </summary>
	public class DungeonMap : Map<DungeonCell> {
		readonly List<CellArea> areas = new List<CellArea>();

		/// <summary>
		/// creates an empty dungeon map
		/// </summary>
		public DungeonMap(int width, int height) : base(width, height) {
		}

		/// <summary>
		/// areas of the map
		/// </summary>
		public IEnumerable<CellArea> Areas => areas;

		/// <summary>
		/// adds an area
		/// </summary>
		public void AddArea(CellArea area) {
			areas.Add(area);
		}

		/// <summary>
		/// removes an area
		/// </summary>
		public void RemoveArea(CellArea area) {
			areas.Remove(area);
		}

		/// <summary>
		/// the area holding a location, null for none
		/// </summary>
		public CellArea GetArea(int x, int y) {
			return areas.FirstOrDefault(a => a.HasLocation(x, y));
		}

		/// <summary>
		/// moves the cells of <paramref name="area"/> into <paramref name="other"/> and removes <paramref name="area"/>
		/// </summary>
		public void MergeArea(CellArea area, CellArea other) {
			foreach(Vector2i cell in area.Cells)
				other.AddCell(cell);
			areas.Remove(area);
		}
	}
}
