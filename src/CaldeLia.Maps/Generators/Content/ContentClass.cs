using System;

namespace CaldeLia.Maps.Generators.Content {

	/// <summary>
	/// identifies classes of content to place on map
	/// </summary>
	[Flags]
	public enum ContentClass {
		/// <summary>
		/// no class
		/// </summary>
		None = 0,
		/// <summary>
		/// content is meant to be solid (walls/blocks)
		/// </summary>
		Solid = 1,
		/// <summary>
		/// content is meant to be a wall
		/// </summary>
		Wall = 2,
		/// <summary>
		/// content is a miscellaneous content (gold, treasures, other)
		/// </summary>
		Misc = 4,
		/// <summary>
		/// content is placed at the bottom of the dungeon
		/// </summary>
		Bottom = 8,
		/// <summary>
		/// content is placed at the center/middle of the dungeon
		/// </summary>
		Center = 16,
		/// <summary>
		/// content is placed at the top of the dungeon
		/// </summary>
		Top = 32,
		/// <summary>
		/// content is a light source
		/// </summary>
		LightSource = 64,
		/// <summary>
		/// splits floor tiles
		/// </summary>
		FloorSplit = 128,
		/// <summary>
		/// combination of bottom, center and top
		/// </summary>
		LocationPattern = Bottom | Center | Top,
	}
}
