namespace CaldeLia.Maps.Cells.Dungeon {

	/// <summary>
	/// cell types for dungeon maps
	/// </summary>
	public enum DungeonCellType {

		/// <summary>
		/// invalid cell
		/// </summary>
		Invalid=-1,

		/// <summary>
		/// cell containing a wall
		/// </summary>
		Wall=0,

		/// <summary>
		/// cell containing a floor tile 
		/// </summary>
		Floor=1
	
	}
}
