using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Core.Random;

namespace CaldeLia.Core.ComponentModel {

	/// <summary>
	/// picks random items
	/// </summary>
	public static class Randomizer {

		/// <summary>
		/// picks an item with a chance proportional to its weight
		/// </summary>
		/// <param name="items">items to pick from</param>
		/// <param name="weight">weight of an item</param>
		/// <param name="rng">random number generator</param>
		/// <returns>picked item, default when no item has weight</returns>
		public static T RandomItem<T>(this IEnumerable<T> items, Func<T, double> weight, RNG rng) {
			Tuple<T, double>[] weighted = items.Select(i => Tuple.Create(i, weight(i))).Where(i => i.Item2 > 0).ToArray();
			double roll = rng.NextDouble() * weighted.Sum(i => i.Item2);
			foreach(Tuple<T, double> item in weighted) {
				roll -= item.Item2;
				if(roll < 0)
					return item.Item1;
			}
			return weighted.Length > 0 ? weighted[weighted.Length - 1].Item1 : default;
		}

		/// <summary>
		/// picks an item with equal chance
		/// </summary>
		/// <param name="items">items to pick from</param>
		/// <param name="rng">random number generator</param>
		/// <returns>picked item, default when there are no items</returns>
		public static T RandomItem<T>(this IEnumerable<T> items, RNG rng) {
			T[] array = items.ToArray();
			return array.Length == 0 ? default : array[rng.NextInt(array.Length)];
		}
	}
}
