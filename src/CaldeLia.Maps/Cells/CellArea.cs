using System.Collections.Generic;
using System.Linq;
using CaldeLia.Math;

namespace CaldeLia.Maps.Cells {

    /// <summary>
    /// identifies an area in a map (i.e. a room)
    /// </summary>
    public class CellArea {
        /// <summary>
        /// A set, so adding the same location twice does not change Size.
        /// </summary>
        private readonly HashSet<Vector2i> cells = new HashSet<Vector2i>();
        /// <summary>
        /// Minimums start at int.MaxValue and maximums at int.MinValue so the first added cell sets
        /// all four bounds.
        /// </summary>
        private int minx = int.MaxValue;
        private int miny = int.MaxValue;
        private int maxx = int.MinValue;
        private int maxy = int.MinValue;

        /// <summary>
        /// creates a new instance of the <see cref="CellArea"/> class
        /// </summary>
        /// <param name="code">code describing the area</param>
        public CellArea(byte[] code = null) {
            // The code array is stored as given and used by GetDistance to compare areas.
            Code = code;
        }

        /// <summary>
        /// code describing the area
        /// </summary>
        public byte[] Code { get; }


        /// <summary>
        /// adds a cell to the area
        /// </summary>
        public void AddCell(int x, int y) {
            AddCell(new Vector2i(x, y));
        }

        /// <summary>
        /// adds a cell to the area
        /// </summary>
        public void AddCell(Vector2i cell) {
            // Bounds are updated even when the cell was already present, which leaves them
            // unchanged.
            cells.Add(cell);
            UpdateBoundaries(cell.X, cell.Y);
        }

        /// <summary>
        /// Bounds only grow; there is no removal, so they always cover every added cell.
        /// </summary>
        private void UpdateBoundaries(int x, int y) {
            minx = System.Math.Min(minx, x);
            miny = System.Math.Min(miny, y);
            maxx = System.Math.Max(maxx, x);
            maxy = System.Math.Max(maxy, y);
        }

        /// <summary>
        /// all cells that belong to this area
        /// </summary>
        public IEnumerable<Vector2i> Cells => cells;

        /// <summary>
        /// number of cells in the area
        /// </summary>
        public int Size => cells.Count;

        /// <summary>
        /// left boundary of the area
        /// </summary>
        public int BoundaryX => minx;

        /// <summary>
        /// lower boundary of the area
        /// </summary>
        public int BoundaryY => miny;

        /// <summary>
        /// width of the area boundary
        /// </summary>
        public int BoundaryWidth => maxx - minx + 1;

        /// <summary>
        /// height of the area boundary
        /// </summary>
        public int BoundaryHeight => maxy - miny + 1;

        /// <summary>
        /// number of obtainable exits from this area
        /// </summary>
        public int ExitCount { get; set; }

        /// <summary>
        /// x coordinate of the center of this area
        /// </summary>
        public float CenterX => BoundaryX + BoundaryWidth * 0.5f;

        /// <summary>
        /// y coordinate of the center of this area
        /// </summary>
        public float CenterY => BoundaryY + BoundaryHeight * 0.5f;

        /// <summary>
        /// determines whether a location is part of this area
        /// </summary>
        public bool HasLocation(int x, int y) {
            return cells.Contains(new Vector2i(x, y));
        }

        /// <summary>
        /// determines whether a location is part of this area
        /// </summary>
        public bool HasLocation(Vector2i location) {
            return cells.Contains(location);
        }

        /// <inheritdoc />
        public override string ToString() {
            // One line per cell as "x, y"; set order, so the line order is not defined.
            return string.Join("\n", cells.Select(cell => $"{cell.X}, {cell.Y}").ToArray());
        }
    }
}
