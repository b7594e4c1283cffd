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
			IColliderEntity collider = this as IColliderEntity;
			return collider != null ? collider.CollisionType : CellCollisionType.None;
		}
	}
}
