using System;
using System.Collections.Generic;

namespace CaldeLia.Core.Collections {

	/// <summary>
	/// extensions for enumerations
	/// </summary>
	public static class EnumerableExtensions {

		/// <summary>
		/// calls an action for every item
		/// </summary>
		/// <param name="items">items</param>
		/// <param name="action">action to call</param>
		public static void Foreach<T>(this IEnumerable<T> items, Action<T> action) {
			foreach(T item in items)
				action(item);
		}
	}
}
