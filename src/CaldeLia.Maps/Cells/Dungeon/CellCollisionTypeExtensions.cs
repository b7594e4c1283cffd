/*
 * Reads collision flags: a cell is passable unless its Impassable bit is set.
 */
namespace CaldeLia.Maps.Cells.Dungeon {
    public static class CellCollisionTypeExtensions {

        public static bool IsPassable(this CellCollisionType collisiontype) {
            return (collisiontype & CellCollisionType.Impassable) == 0;
        }
    }
}
