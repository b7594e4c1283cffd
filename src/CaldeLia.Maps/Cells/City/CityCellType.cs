namespace CaldeLia.Maps.Cells.City {

	/// <summary>
	/// cell types for city maps
	/// </summary>
	public enum CityCellType {
		/// <summary>
		/// cell that belongs to a pavement
		/// </summary>
		Pavement=0,

		/// <summary>
		/// cell that belongs to a street
		/// </summary>
		Road=1,

		/// <summary>
		/// cell that belongs to a building
		/// </summary>
		Building=2
	}
}
