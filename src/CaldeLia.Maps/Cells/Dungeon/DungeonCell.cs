using System.Collections.Generic;
using System.Linq;
using CaldeLia.Maps.Entities;

namespace CaldeLia.Maps.Cells.Dungeon {
    /// <summary>
    /// Equality and hash use only Type, so cells with different contents compare equal.
    /// </summary>
    public abstract class DungeonCell {

        /// <summary>
        /// the type of cell
        /// </summary>
        public abstract DungeonCellType Type { get; }

        /// <summary>
        /// the collision type of the cell
        /// </summary>
        public abstract CellCollisionType CollisionType { get; }

        /// <summary>
        /// objects located in the cell
        /// </summary>
        public abstract IEnumerable<MapEntity> Objects { get; }

        /// <summary>
        /// characters located in the cell
        /// </summary>
        public abstract IEnumerable<MapEntity> Characters { get; }

        /// <summary>
        /// all entities in this cell
        /// </summary>
        public IEnumerable<MapEntity> Entities => Objects.Concat(Characters);

        /// <inheritdoc />
        public override int GetHashCode() {
            // Consistent with Equals, which also uses Type alone.
            return Type.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj))
                return false;
            if(ReferenceEquals(this, obj))
                return true;
            // Exact runtime type must match before comparing types.
            if(obj.GetType() != this.GetType())
                return false;
            return Equals((DungeonCell) obj);
        }

        /// <summary>
        /// Type alone decides equality; contents are ignored.
        /// </summary>
        protected virtual bool Equals(DungeonCell cell) {
            return Type == cell.Type;
        }

    }
}
