/*
 * A dungeon cell that is always a wall: it is impassable and holds no objects or characters.
 */
using System.Collections.Generic;
using CaldeLia.Maps.Entities;

namespace CaldeLia.Maps.Cells.Dungeon {
    /// <summary>
    /// wall cell in a dungeon
    /// </summary>
    public class WallCell : DungeonCell {

        /// <inheritdoc />
        public override DungeonCellType Type => DungeonCellType.Wall;

        /// <inheritdoc />
        public override CellCollisionType CollisionType => CellCollisionType.Impassable;

        /// <inheritdoc />
        public override IEnumerable<MapEntity> Objects {
            // yield break gives an empty sequence, so Entities is empty and HasExit never finds a
            // door object on a wall.
            get {
                yield break;
            }
        }

        /// <inheritdoc />
        public override IEnumerable<MapEntity> Characters {
            get {
                yield break;
            }
        }
    }
}
