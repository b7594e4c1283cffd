/*
 * Draws 500 picks with a seeded XORShift generator and checks that zero-weight items never come up
 * while weighted ones do, and that a list whose only item weighs zero, or an empty list, gives
 * null.
 */
using System.Linq;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Random;
using Xunit;

namespace CaldeLia.ShiftAltG.Data.Tests {

	public class RandomizerTests {

		[Fact]
		public void WeightedRandomItemNeverPicksZeroWeightAndGivesDefaultWithoutWeight() {
			RNG rng = new XORShift64RNG(42);
			string[] items = { "never", "a", "b", "neither" };
			double Weight(string s) => s.StartsWith("n") ? 0 : 1;

			string[] picks = Enumerable.Range(0, 500).Select(_ => items.RandomItem(Weight, rng)).ToArray();

			Assert.DoesNotContain("never", picks);
			Assert.DoesNotContain("neither", picks);
			Assert.Contains("a", picks);
			Assert.Contains("b", picks);
			Assert.Null(Randomizer.RandomItem(new[] { "never" }, Weight, rng));
			Assert.Null(new string[0].RandomItem(rng));
		}
	}
}
