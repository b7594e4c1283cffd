using System;
namespace CaldeLia.Maps.Cells.Dungeon {

	/// <summary>
	/// collision types for cells
	/// </summary>
	[Flags]
	public enum CellCollisionType {

		/// <summary>
		/// no collision
		/// </summary>
		None = 0,

		/// <summary>
		/// entities can't travel through
		/// </summary>
		Impassable = 1,

		/// <summary>
		/// entities can see through
		/// </summary>
		Transparent = 2,

		/// <summary>
		/// collision type depends on variant
		/// </summary>
		Variant = 4

	}

}
