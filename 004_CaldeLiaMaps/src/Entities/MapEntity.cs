using CaldeLia.Maps.Cells.Dungeon;

namespace CaldeLia.Maps.Entities {

	/// <summary>
	/// entity placed on a map
	/// </summary>
	public class MapEntity {

		/// <summary>
		/// the collision type of an <see cref="IColliderEntity"/>, else none
		/// </summary>
		public CellCollisionType DetermineCollisionType() {
			return this is IColliderEntity collider ? collider.CollisionType : CellCollisionType.None;
		}
	}
}
