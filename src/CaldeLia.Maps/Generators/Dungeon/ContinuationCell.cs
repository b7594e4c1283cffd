using CaldeLia.Math;
using CaldeLia.Maps.Cells;

namespace CaldeLia.Maps.Generators.Dungeon {
    
    /// <summary>
    /// describes cells that could potentially continue the floor
    /// </summary>
    public class ContinuationCell {

        /// <summary>
        /// room the continuation is related to
        /// </summary>
        public CellArea Room { get; set; }

        /// <summary>
        /// location position of the cell
        /// </summary>
        public Vector2i Location { get; set; }

        /// <summary>
        /// wall position that should be a door
        /// </summary>
        public Vector2i Door { get; set; }

        /// <summary>
        /// probability of the floor to continue here
        /// </summary>
        public float Probability { get; set; }

        /// <summary>
        /// gets the description for this continuation cell
        /// </summary>
        /// <returns>description</returns>
        public override string ToString() {
            // Meant for debugging: location followed by probability, without room or door.
            return string.Format("{0}, {1} - {2}",Location.X,Location.Y,Probability);
        }
    }
}
