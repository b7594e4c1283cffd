using CaldeLia.Core.Random;
using CaldeLia.Maps.Cells;

namespace CaldeLia.Maps.Generators.Content {

	/// <summary>
	/// adds content to areas
	/// </summary>
	public interface IAreaContentGenerator {

		/// <summary>
		/// generates content for given area
		/// </summary>
		/// <param name="map">grid on which to place tile</param>
		/// <param name="cell">area to add content to</param>
		/// <param name="rng">random number generator</param>
		void GenerateContent(DungeonMap map, CellArea cell, RNG rng);

	}

}
