using System;

namespace CaldeLia.Core.Random {

	/// <summary>
	/// random number generator
	/// </summary>
	public abstract class RNG {

		/// <summary>
		/// shared xorshift generator seeded from the clock
		/// </summary>
		public static RNG XORShift64 { get; } = new XORShift64RNG(DateTime.Now.Ticks);

		/// <summary>
		/// returns a random byte
		/// </summary>
		public abstract byte NextByte();

		/// <summary>
		/// returns a random number in [0, max)
		/// </summary>
		/// <param name="max">exclusive upper bound</param>
		public abstract int NextInt(int max);

		/// <summary>
		/// returns a random number in [0, 1)
		/// </summary>
		public abstract float NextFloat();

		/// <summary>
		/// returns a random number in [0, 1)
		/// </summary>
		public abstract double NextDouble();
	}
}
