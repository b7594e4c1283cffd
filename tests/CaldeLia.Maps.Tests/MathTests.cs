/*
 * Checks Vector2i equality, null handling and neighbour walking, Direction2 offsets and random
 * picks, small MathCore helpers, flood filling and Map's change event and cell casting.
 */
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Operations;
using CaldeLia.Math;
using CaldeLia.Math.Helpers;
using Xunit;

public class MathTests {
	[Fact]
	public void Vector2i_ComparesByValueAndHandlesNull() {
		// == handles null on either side without throwing
		Assert.True((Vector2i)null == null);
		Assert.True(new Vector2i(1, 2) != null && null != new Vector2i(1, 2));
		Assert.True(new Vector2i(1, 2) == new Vector2i(1, 2));
		Assert.Contains(new Vector2i(3, 4), new HashSet<Vector2i> { new Vector2i(3, 4) });
		Assert.Equal(new Vector2i(-1, 3), new Vector2i(1, 5) - new Vector2i(2, 2));
		// from (1,2) at distance 2 the order is north, east, south, west, and each direction's
		// scaled offset equals the step taken
		Assert.Equal(new[] { new Vector2i(1, 4), new Vector2i(3, 2), new Vector2i(1, 0), new Vector2i(-1, 2) },
			new Vector2i(1, 2).GetSurroundingsWithDirection(2).Select(t => { t.Item1.GetOffset(out int dx, out int dy, 2); Assert.Equal(t.Item2 - new Vector2i(1, 2), new Vector2i(dx, dy)); return t.Item2; }));
	}

	[Fact]
	public void Direction2_OffsetsAndRandomPicks() {
		Direction2.NorthEast.GetOffset(out int x, out int y);
		Direction2.SouthWest.GetOffset(out int x2, out int y2, 3);
		// NorthEast gives (1,1); SouthWest scaled by 3 gives (-3,-3)
		Assert.Equal((1, 1, -3, -3), (x, y, x2, y2));
		RNG rng = new XORShift64RNG(9);
		// over 50 picks only the two set flags appear, and both do
		HashSet<Direction2> picks = new HashSet<Direction2>(Enumerable.Range(0, 50).Select(i => (Direction2.West | Direction2.SouthEast).GetRandomDirection(rng)));
		Assert.Equal(new[] { Direction2.West, Direction2.SouthEast }, picks.OrderBy(d => d));
		Assert.Equal(Direction2.None, Direction2.None.GetRandomDirection(rng));
		// 0b10101 has three set bits; 7 clamps to 1 and 2.5f to 2
		Assert.Equal(3, MathCore.NumberOfSetBits(0b10101));
		Assert.Equal((1, 2f), (7.Clamp(-1, 1), MathCore.Clamp(2.5f, 0f, 2f)));
	}

	[Fact]
	public void FloodAnalyser_FillsUpToBordersOnce() {
		Map<int> map = new Map<int>(5, 3);
		List<(int, int)> filled = new List<(int, int)>(), border = new List<(int, int)>();
		// starting at (0,1) in a 5x3 map with column x = 2 as border, only columns 0 and 1 fill: 6
		// cells, each once
		new FloodAnalyser<int>().Fill(map, 0, 1, (x, y) => x == 2, (x, y) => filled.Add((x, y)), (x, y) => border.Add((x, y)));
		Assert.Equal(6, filled.Distinct().Count());
		Assert.Equal(6, filled.Count);
		// the three border cells are reported once each; sorting makes the check independent of
		// visiting order
		Assert.Equal(new[] { (2, 0), (2, 1), (2, 2) }, border.OrderBy(b => b));
	}

	[Fact]
	public void Map_RaisesCellChangedAndCastsCells() {
		Map<object> map = new Map<object>(2, 2);
		(int, int) changed = default;
		// the handler gets the coordinates of the written cell
		map.CellChanged += (x, y) => changed = (x, y);
		map[1, 0] = "a";
		Assert.Equal((1, 0), changed);
		Assert.Equal("a", map.GetCell<string>(1, 0));
		// a cell of another type reads as null
		Assert.Null(map.GetCell<int[]>(1, 0));
		// x = 2 is past a width of 2, and negative y is invalid
		Assert.False(map.IsValid(2, 0) || map.IsValid(0, -1));
	}
}
