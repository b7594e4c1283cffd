namespace CaldeLia.Math {

	/// <summary>
	/// basic math functions
	/// </summary>
	public static class MathCore {

		/// <summary>
		/// number of bits set in a value
		/// </summary>
		public static int NumberOfSetBits(int value) {
			return System.Numerics.BitOperations.PopCount((uint)value);
		}

		/// <summary>
		/// limits a value to [min, max]
		/// </summary>
		public static int Clamp(this int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		/// <summary>
		/// limits a value to [min, max]
		/// </summary>
		public static float Clamp(this float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}
}
