namespace CaldeLia.Maps.Generators.Type {

	/// <summary>
	/// a room type with its chance
	/// </summary>
	public class RoomTypeChance {

		/// <summary>
		/// creates a room type chance
		/// </summary>
		public RoomTypeChance(int type, double chance) {
			Type = type;
			Chance = chance;
		}

		/// <summary>
		/// room type
		/// </summary>
		public int Type { get; }

		/// <summary>
		/// weight of the type
		/// </summary>
		public double Chance { get; }
	}
}
