using CaldeLia.Maps.Entities;

namespace CaldeLia.Maps.Cells.Cave {

	/// <summary>
	/// cell in a cave
	/// </summary>
	public class CaveCell {

		/// <summary>
		/// whether the cell is rock
		/// </summary>
		public bool IsWall { get; set; }

		/// <summary>
		/// entity placed in the cell, null for none
		/// </summary>
		public MapEntity MapEntity { get; set; }
	}
}
