using System;
using CaldeLia.Math;

namespace CaldeLia.Maps.Classification {

	/// <summary>
	/// sets each direction whose neighbour satisfies a predicate; the center is never set
	/// </summary>
	public class CellClassifier<T> : DirectNeighbourClassifier<T> {
		readonly Func<T, bool> predicate;

		/// <summary>
		/// creates a new instance of the <see cref="CellClassifier{T}"/> class
		/// </summary>
		/// <param name="predicate">neighbours for which this holds are set</param>
		/// <param name="distance">distance of the neighbours to check</param>
		public CellClassifier(Func<T, bool> predicate, int distance = 1) : base(distance) {
			this.predicate = predicate;
		}

		/// <inheritdoc />
		protected override bool Predicate(T lhs, T rhs) {
			return predicate(rhs);
		}

		/// <inheritdoc />
		protected override Vector2i Extractor(Direction2 direction) {
			return direction == Direction2.Center ? null : base.Extractor(direction);
		}
	}
}
