using CaldeLia.Maps.Cells.Dungeon;

namespace CaldeLia.Maps.Entities {

	/// <summary>
	/// interface for entities that interact with collision
	/// </summary>
	public interface IColliderEntity {

		/// <summary>
		/// collision type of entity
		/// </summary>
		CellCollisionType CollisionType { get; }

	}
}
