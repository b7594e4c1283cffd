namespace CaldeLia.Maps.Classification.Dungeon {
	/// <summary>
	/// exception calss for exceptions in dungeon generation process
	/// </summary>
	public class DungeonGeneratorException : System.Exception {

		/// <summary>
		/// creates an exception
		/// </summary>
		/// <param name="map">map that caused the exception</param>
		/// <param name="message">exception message</param>
		public DungeonGeneratorException(DungeonMap map, string message) : base(message) {
			// only constructors set the map, since the setter is private.
			Map = map;
		}

		/// <summary>
		/// creates an exception
		/// </summary>
		/// <param name="map">map that caused the exception</param>
		/// <param name="area">generator cell area</param>
		/// <param name="message">exception message</param>
		public DungeonGeneratorException(DungeonMap map, CaldeLia.Maps.Cells.CellArea area, string message) : this(map, message) {
			// runs after the two-argument constructor has set the message and map; that
			// constructor leaves area at its default value, so callers must allow for a missing
			// area.
			Area = area;
		}

		/// <summary>
		/// serialization constructor
		/// </summary>
		protected DungeonGeneratorException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// map object that caused the exception
		/// </summary>
		public DungeonMap Map { get; private set; }

		/// <summary>
		/// area object that caused the exception
		/// </summary>
		public CaldeLia.Maps.Cells.CellArea Area { get; private set; }

	}
}
