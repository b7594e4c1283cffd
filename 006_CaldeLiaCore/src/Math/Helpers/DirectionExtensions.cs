using CaldeLia.Core.Random;

namespace CaldeLia.Math.Helpers {

	/// <summary>
	/// helpers for <see cref="Direction2"/>
	/// </summary>
	public static class DirectionExtensions {

		/// <summary>
		/// offset of a single direction (north is +y); none and center give no offset
		/// </summary>
		public static void GetOffset(this Direction2 direction, out int dx, out int dy, int distance = 1) {
			(dx, dy) = direction switch {
				Direction2.North => (0, distance),
				Direction2.East => (distance, 0),
				Direction2.South => (0, -distance),
				Direction2.West => (-distance, 0),
				Direction2.NorthEast => (distance, distance),
				Direction2.NorthWest => (-distance, distance),
				Direction2.SouthEast => (distance, -distance),
				Direction2.SouthWest => (-distance, -distance),
				_ => (0, 0)
			};
		}

		/// <summary>
		/// one of the set directions, each with the same chance; none when no direction is set
		/// </summary>
		public static Direction2 GetRandomDirection(this Direction2 direction, RNG rng) {
			int count = MathCore.NumberOfSetBits((int)direction);
			if(count == 0)
				return Direction2.None;
			int pick = rng.NextInt(count);
			for(int bit = 1; ; bit <<= 1)
				if(((int)direction & bit) != 0 && pick-- == 0)
					return (Direction2)bit;
		}
	}
}
