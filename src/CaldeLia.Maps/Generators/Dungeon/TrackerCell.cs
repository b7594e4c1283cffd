using CaldeLia.Math;

namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// a location with a heading, tracked while generating
	/// </summary>
	public class TrackerCell {

		/// <summary>
		/// creates a tracker cell
		/// </summary>
		public TrackerCell(int x, int y, Direction2 direction) {
			X = x;
			Y = y;
			Direction = direction;
		}

		/// <summary>
		/// x of the location
		/// </summary>
		public int X { get; set; }

		/// <summary>
		/// y of the location
		/// </summary>
		public int Y { get; set; }

		/// <summary>
		/// heading at the location
		/// </summary>
		public Direction2 Direction { get; set; }
	}
}
