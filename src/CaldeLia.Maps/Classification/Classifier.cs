using System;
using System.Collections.Generic;
using CaldeLia.Math;

namespace CaldeLia.Maps.Classification {

    /// <summary>
    /// base for all classifiers
    /// </summary>
    public abstract class Classifier<T> : IClassifier<T> {

        /// <summary>
        /// predicate which determines whether neighbours of this cell type are counted as edges
        /// </summary>
        protected abstract bool Predicate(T lhs, T rhs);

        /// <summary>
        /// the vector which determines the location of cells when classifying
        /// </summary>
        protected abstract Vector2i Extractor(Direction2 direction);

        /// <summary>
        /// gets the base cell to check against
        /// </summary>
        protected abstract T GetBase(Map<T> map, int x, int y);

        /// <summary>
        /// the orthogonal directions to classify
        /// </summary>
        private IEnumerable<Direction2> Orthogonal {
            // Orthogonal neighbours are always checked, even when a full classification is not
            // requested.
            get {
                yield return Direction2.West;
                yield return Direction2.East;
                yield return Direction2.North;
                yield return Direction2.South;
            }
        }

        /// <summary>
        /// the center and diagonal directions to classify
        /// </summary>
        private IEnumerable<Direction2> Extended {
            // Center is classified here, so a full classification also sets the Center flag when
            // the base cell matches the cell itself.
            get {
                yield return Direction2.Center;
                yield return Direction2.NorthEast;
                yield return Direction2.NorthWest;
                yield return Direction2.SouthEast;
                yield return Direction2.SouthWest;
            }
        }

        /// <summary>
        /// classifies an area with its base cell type
        /// </summary>
        private Direction2 Classify(Map<T> map, int x, int y, T cell, IEnumerable<Direction2> directions) {
            // Starts empty, so a cell with no matching neighbour classifies as None.
            Direction2 result = Direction2.None;
            foreach (Direction2 direction in directions) {
                Vector2i vector = Extractor(direction);
                // A null vector means the direction has no offset and is skipped rather than
                // tested.
                if (vector != null)
                    if (map.IsValid(x + vector.X, y + vector.Y) && Predicate(cell, map[x + vector.X, y + vector.Y]))
                        result |= direction;
            }

            // Each matching direction is OR-ed in, so the result is a flag set; for example a cell
            // matching only West and North yields West | North.
            return result;
        }

        /// <summary>
        /// classifies a cell. can be used without <paramref name="fullclassification"/> to see if a cell is connected at all
        /// </summary>
        public Direction2 Classify(Map<T> map, int x, int y, bool fullclassification= true) {
            // Locations outside the map classify as None instead of reading out of range.
            if (!map.IsValid(x, y))
                return Direction2.None;

            // The base is taken once and every neighbour is compared against it; subclasses may
            // return something other than the cell at x, y.
            T cell = GetBase(map, x, y);
            Direction2 result = Classify(map, x, y, cell, Orthogonal);
            // Skipping the extended set yields only orthogonal flags, which is enough to tell
            // whether a cell has any direct neighbour.
            if (fullclassification)
                result |= Classify(map, x, y, cell, Extended);

            return result;
        }

    }
}
