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
			dx = 0;
			dy = 0;
			switch(direction) {
				case Direction2.North:
					dy = distance;
					break;
				case Direction2.East:
					dx = distance;
					break;
				case Direction2.South:
					dy = -distance;
					break;
				case Direction2.West:
					dx = -distance;
					break;
				case Direction2.NorthEast:
					dx = distance;
					dy = distance;
					break;
				case Direction2.NorthWest:
					dx = -distance;
					dy = distance;
					break;
				case Direction2.SouthEast:
					dx = distance;
					dy = -distance;
					break;
				case Direction2.SouthWest:
					dx = -distance;
					dy = -distance;
					break;
			}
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
