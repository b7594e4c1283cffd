/*
 * Classifies a cell by which neighbours at a fixed distance equal it. The base Classify takes the
 * cell itself as reference through GetBase, gets each direction's offset from Extractor, and sets
 * that flag when the offset cell is in the map and equal.
 */
using System;
using CaldeLia.Math;

namespace CaldeLia.Maps.Classification {

    /// <summary>
    /// classifies an area for direct neighbouring classes
    /// </summary>
    public class DirectNeighbourClassifier<T> : Classifier<T> {
        /// <summary>
        /// The offset length in cells. Diagonals apply it on both axes, so distance 2 checks
        /// (±2,±2).
        /// </summary>
        private readonly int distance;

        /// <summary>
        /// creates a new instance of the <see cref="DirectNeighbourClassifier{T}"/> class
        /// </summary>
        /// <param name="distance">distance of the neighbours to check</param>
        public DirectNeighbourClassifier(int distance = 1) {
            this.distance = distance;
        }

        /// <inheritdoc />
        protected override bool Predicate(T lhs, T rhs) {
            // A null base cell throws here.
            return lhs.Equals(rhs);
        }

        /// <inheritdoc />
        protected override Vector2i Extractor(Direction2 direction) {
            switch (direction) {
                case Direction2.None:
                    // The base Classify skips null offsets, so None never sets a flag.
                    return null;
                case Direction2.North:
                    // North is +y. For example, distance 1 from (3,4) checks (3,5).
                    return new Vector2i(0, distance);
                case Direction2.East:
                    return new Vector2i(distance, 0);
                case Direction2.South:
                    return new Vector2i(0, -distance);
                case Direction2.West:
                    return new Vector2i(-distance, 0);
                case Direction2.NorthWest:
                    return new Vector2i(-distance, distance);
                case Direction2.NorthEast:
                    return new Vector2i(distance, distance);
                case Direction2.SouthWest:
                    return new Vector2i(-distance, -distance);
                case Direction2.SouthEast:
                    return new Vector2i(distance, -distance);
                case Direction2.Center:
                    // The cell is compared with itself.
                    return new Vector2i(0, 0);
                default:
                    // Any other value, including combined flags, throws.
                    throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
            }
        }

        /// <inheritdoc />
        protected override T GetBase(Map<T> map, int x, int y) {
            return map[x, y];
        }
    }
}
