namespace CaldeLia.Core.Random {

	/// <summary>
	/// xorshift64 generator, giving the same sequence for the same seed
	/// </summary>
	public class XORShift64RNG : RNG {
		ulong state;

		/// <summary>
		/// creates the generator
		/// </summary>
		/// <param name="seed">seed of the sequence</param>
		public XORShift64RNG(long seed) {
			state = (ulong)seed;
		}

		ulong Next() {
			state ^= state << 13;
			state ^= state >> 7;
			state ^= state << 17;
			return state;
		}

		/// <inheritdoc />
		public override byte NextByte() {
			return (byte)(Next() >> 56);
		}

		/// <inheritdoc />
		public override int NextInt(int max) {
			return (int)(NextDouble() * max);
		}

		/// <inheritdoc />
		public override float NextFloat() {
			return (Next() >> 40) / (float)(1 << 24);
		}

		/// <inheritdoc />
		public override double NextDouble() {
			return (Next() >> 11) / (double)(1UL << 53);
		}
	}
}
