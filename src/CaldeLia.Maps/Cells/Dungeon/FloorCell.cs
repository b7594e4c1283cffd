using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Maps.Entities;

namespace CaldeLia.Maps.Cells.Dungeon {
    /// <summary>
    /// Holds objects and characters in separate sets, raising events on each change.
    /// </summary>
    public class FloorCell : DungeonCell {

        /// <summary>
        /// is called when an entity is added to the cell
        /// </summary>
        public event Action<MapEntity> EntityAdded;

        /// <summary>
        /// is called when an entity is removed from the cell
        /// </summary>
        public event Action<MapEntity> EntityRemoved;

        /// <summary>
        /// is called when an object is added to the cell
        /// </summary>
        public event Action<MapEntity> ObjectAdded;

        /// <summary>
        /// is called when an object is removed from the cell
        /// </summary>
        public event Action<MapEntity> ObjectRemoved;

        /// <summary>
        /// is called when a character is added to the cell
        /// </summary>
        public event Action<MapEntity> CharacterAdded;

        /// <summary>
        /// is called when a character is removed from the cell
        /// </summary>
        public event Action<MapEntity> CharacterRemoved;

        /// <summary>
        /// adds an object to the cell
        /// </summary>
        public void AddObject(MapEntity @object) {
            // Events fire only when the set changes, so a duplicate add raises nothing; the
            // specific event fires before EntityAdded.
            if (objects.Add(@object)) {
                ObjectAdded?.Invoke(@object);
                EntityAdded?.Invoke(@object);
            }
        }

        /// <summary>
        /// removes an object from a cell
        /// </summary>
        public void RemoveObject(MapEntity @object) {
            // Removing an absent object raises no events.
            if (objects.Remove(@object)) {
                ObjectRemoved?.Invoke(@object);
                EntityRemoved?.Invoke(@object);
            }
        }

        /// <summary>
        /// adds a character to a cell
        /// </summary>
        public void AddCharacter(MapEntity @object) {
            // Characters use their own set, so one entity can be both an object and a character.
            if (characters.Add(@object)) {
                CharacterAdded?.Invoke(@object);
                EntityAdded?.Invoke(@object);
            }
        }

        /// <summary>
        /// removes a character from a cell
        /// </summary>
        public void RemoveCharacter(MapEntity @object) {
            if (characters.Remove(@object)) {
                CharacterRemoved?.Invoke(@object);
                EntityRemoved?.Invoke(@object);
            }
        }

        /// <summary>
        /// Returns the live sets; callers see later changes.
        /// </summary>
        public override IEnumerable<MapEntity> Objects => objects;
        public override IEnumerable<MapEntity> Characters => characters;
        /// <inheritdoc />
        public override DungeonCellType Type => DungeonCellType.Floor;

        /// <inheritdoc />
        public override CellCollisionType CollisionType => GetCollisionType();

        /// <summary>
        /// Collision is recomputed on every read from the current entities.
        /// </summary>
        private CellCollisionType GetCollisionType() {
            // Empty cells are passable with no flags.
            if (!Entities.Any())
                return CellCollisionType.None;

            CellCollisionType result = CellCollisionType.None;
            // Flags of all entities are OR-ed, so one impassable entity makes the whole cell
            // impassable.
            foreach (MapEntity entity in Entities)
                result |= entity.DetermineCollisionType();

            return result;
        }

        private readonly HashSet<MapEntity> objects = new HashSet<MapEntity>();
        private readonly HashSet<MapEntity> characters = new HashSet<MapEntity>();
    }
}
