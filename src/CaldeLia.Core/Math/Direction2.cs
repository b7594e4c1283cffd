using System;

namespace CaldeLia.Math {

	/// <summary>
	/// directions on a map; north is +y and east is +x
	/// </summary>
	[Flags]
	public enum Direction2 {
		None = 0,
		North = 1,
		East = 2,
		South = 4,
		West = 8,
		NorthEast = 16,
		NorthWest = 32,
		SouthEast = 64,
		SouthWest = 128,
		Center = 256,

		Up = North,
		Right = East,
		Down = South,
		Left = West,
		UpRight = NorthEast,
		UpLeft = NorthWest,
		DownRight = SouthEast,
		DownLeft = SouthWest,

		/// <summary>
		/// all eight neighbours, without the center
		/// </summary>
		Middle = North | East | South | West | NorthEast | NorthWest | SouthEast | SouthWest
	}
}
