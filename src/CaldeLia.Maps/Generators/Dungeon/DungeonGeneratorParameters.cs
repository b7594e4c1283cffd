namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// parameters for dungeon generator
	/// </summary>
	public class DungeonGeneratorParameters {

		/// <summary>
		/// Creates an instance of a <see cref="DungeonGeneratorParameters"/>
		/// </summary>
		public DungeonGeneratorParameters() {
			// The defaults remove unconnected rooms up to 8% of the map area and open a passage in
			// about 8% of directions.
			RoomFillRate = 0.92f;
			BreakThroughRate = 0.08f;
		}

		/// <summary>
		/// rate at which rooms are filled
		/// </summary>
		public float RoomFillRate { get; set; }

		/// <summary>
		/// rate for passages breaking through room borders
		/// </summary>
		public float BreakThroughRate { get; set; }

		/// <summary>
		/// object to use for controlling odds for cell placement
		/// </summary>
		public IDungeonMaskCreator DungeonMaskCreator { get; set; }
	}
}
