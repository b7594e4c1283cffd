/*
 * Renders a dungeon map as text and tests whether an area opens outward. ToDisplay walks rows,
 * then columns, writing one character per cell and a line break per row. The one-argument overload
 * draws objects with EntityToDisplay. HasExit scans each cell of an area and returns true at the
 * first door-matching object or orthogonal floor neighbour.
 */
using System;
using System.Linq;
using System.Text;
using CaldeLia.Math;
using CaldeLia.Maps.Entities;

namespace CaldeLia.Maps.Cells.Dungeon {
    public static class DungeonExtensions {

        public static string ToDisplay(this Map<DungeonCell> dungeon) {
            return dungeon.ToDisplay(EntityToDisplay);
        }

        public static string ToDisplay(this Map<DungeonCell> dungeon, Func<MapEntity, char> displaychar) {
            StringBuilder builder = new StringBuilder();
            for(int y = 0; y < dungeon.Height; ++y) {
                for(int x = 0; x < dungeon.Width; ++x) {
                    DungeonCell cell = dungeon[x, y];
                    // Unset cells print as '?', so every row keeps one character per column.
                    if(cell == null) {
                        builder.Append("?");
                        continue;
                    }

                    // A cell type other than Wall or Floor appends nothing.
                    switch(cell.Type) {
                        case DungeonCellType.Wall:
                            builder.Append("#");
                            break;
                        case DungeonCellType.Floor:
                            // Only the first object is drawn, and characters are ignored.
                            if(cell.Objects.Any())
                                builder.Append(displaychar(cell.Objects.First()));
                            else
                                builder.Append(" ");
                            break;
                    }
                }
                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Maps every entity to 'D', whatever its kind.
        /// </summary>
        public static char EntityToDisplay(MapEntity entity) {
            return 'D';
        }


        public static bool HasExit(this Map<DungeonCell> dungeon, CellArea area, Func<MapEntity, bool> doorpredicate) {
            // Each area cell must exist in the map, because its Objects are read without a null
            // check.
            foreach(Vector2i cell in area.Cells) {
                // Neighbours outside the map or holding no cell are not floor.
                if(dungeon[cell.X, cell.Y].Objects.Any(doorpredicate))
                    return true;

                // Only the four orthogonal neighbours count. Diagonal floor is never an exit.
                if(dungeon.IsValid(cell.X + 1, cell.Y) && dungeon[cell.X + 1, cell.Y]?.Type == DungeonCellType.Floor)
                    return true;
                if(dungeon.IsValid(cell.X - 1, cell.Y) && dungeon[cell.X - 1, cell.Y]?.Type == DungeonCellType.Floor)
                    return true;

                if(dungeon.IsValid(cell.X, cell.Y + 1) && dungeon[cell.X, cell.Y + 1]?.Type == DungeonCellType.Floor)
                    return true;
                if(dungeon.IsValid(cell.X, cell.Y - 1) && dungeon[cell.X, cell.Y - 1]?.Type == DungeonCellType.Floor)
                    return true;
            }

            // Reached only when no cell matched, including when the area is empty.
            return false;
        }
    }
}
