using System;

namespace CaldeLia.Math {

	/// <summary>
	/// directions in space; north is +z, east is +x and top is +y
	/// </summary>
	[Flags]
	public enum Direction3 {
		None = 0,
		North = 1,
		South = 2,
		East = 4,
		West = 8,
		Top = 16,
		Bottom = 32
	}
}
