using System;
using CaldeLia.Math;

namespace CaldeLia.Maps.Classification {

    /// <summary>
    /// classifies an area based on custom predicates
    /// </summary>
    public class CustomClassifier<T> : Classifier<T> {
        /// <summary>
        /// The three delegates are stored as given and called on every classification.
        /// </summary>
        private readonly Func<T, T, bool> predicate;
        private readonly Func<Direction2, Vector2i> extractor;
        private readonly Func<Map<T>, int, int, T> cellbase;

        /// <summary>
        /// creates a new instance of the <see cref="CustomClassifier{T}"/> class
        /// </summary>
        /// <param name="predicate">predicate to determine whether a cell counts as an edge to another cell</param>
        /// <param name="extractor">func to determine location to test for</param>
        /// <param name="cellbase">func to determine starting cell</param>
        public CustomClassifier(Func<T, T, bool> predicate, Func<Direction2, Vector2i> extractor, Func<Map<T>, int, int, T> cellbase) {
            // Each override below forwards to these delegates, so the extractor may return null to
            // skip a direction, as the base classifier allows.
            this.predicate = predicate;
            this.extractor = extractor;
            this.cellbase = cellbase;
        }

        /// <inheritdoc />
        protected override bool Predicate(T lhs, T rhs) {
            return predicate(lhs, rhs);
        }

        /// <inheritdoc />
        protected override Vector2i Extractor(Direction2 direction) {
            return extractor(direction);
        }

        /// <inheritdoc />
        protected override T GetBase(Map<T> map, int x, int y) {
            return cellbase(map, x, y);
        }
    }
}
