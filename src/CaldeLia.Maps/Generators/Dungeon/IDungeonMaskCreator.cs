namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// creates a mask of odds for a dungeon
	/// </summary>
	public interface IDungeonMaskCreator {

		/// <summary>
		/// creates odds for a map mask
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="width">width of map</param>
		/// <param name="height">height of map</param>
		/// <returns>odds for x and y</returns>
		float CreateOdds(int x, int y, int width, int height);

	}

}
