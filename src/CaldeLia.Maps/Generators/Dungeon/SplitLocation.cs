namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// a cell where an area may be split, with its distances to the walls (-1: no wall reached)
	/// </summary>
	public class SplitLocation {
		readonly int up, right, down, left;

		/// <summary>
		/// creates a split location
		/// </summary>
		public SplitLocation(int x, int y, int up, int right, int down, int left) {
			X = x;
			Y = y;
			this.up = up;
			this.right = right;
			this.down = down;
			this.left = left;
		}

		/// <summary>
		/// x of the cell
		/// </summary>
		public int X { get; }

		/// <summary>
		/// y of the cell
		/// </summary>
		public int Y { get; }

		/// <summary>
		/// a split line along x fits: more than two cells above and below, walls at both ends
		/// </summary>
		public bool XSplitPossible => up > 2 && down > 2 && left != -1 && right != -1;

		/// <summary>
		/// a split line along y fits: more than two cells left and right, walls at both ends
		/// </summary>
		public bool YSplitPossible => left > 2 && right > 2 && up != -1 && down != -1;

		/// <summary>
		/// length of the line along y
		/// </summary>
		public int VerticalSize => up + down - 1;

		/// <summary>
		/// length of the line along x
		/// </summary>
		public int HorizontalSize => left + right - 1;
	}
}
