/*
 * Exercises the cave pipeline: a seeded generator, then smoothing, shrinking, hiding all but the
 * largest open section, the text display and conversion to cave cells, each checked on one
 * generated map. The later tests pin single steps on small hand-drawn maps. Parse and Rows build
 * inputs and expected displays; Sections measures open regions by flood filling from open cells
 * not yet seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Maps.Generators.Cave;
using CaldeLia.Maps.Operations;
using Xunit;

public class CaveTests {
	/// <summary>
	/// rows[0] is y = 0; '#' wall (false), ' ' open (true)
	/// </summary>
	static Map<bool> Parse(params string[] rows) {
		Map<bool> map = new Map<bool>(rows[0].Length, rows.Length);
		foreach(var c in map.Cells())
			map[c.X, c.Y] = rows[c.Y][c.X] == ' ';
		return map;
	}

	/// <summary>
	/// every row, the last included, ends with a newline, matching the trailing newline ToDisplay
	/// is compared against
	/// </summary>
	static string Rows(params string[] rows) => string.Concat(rows.Select(r => r + Environment.NewLine));

	/// <summary>
	/// sizes come back in the order their regions are first met while scanning cells
	/// </summary>
	static List<int> Sections(Map<bool> map) {
		List<int> sizes = new List<int>();
		HashSet<(int, int)> seen = new HashSet<(int, int)>();
		// Where is lazy, so cells added to seen by an earlier fill are skipped when the scan
		// reaches them; an eager list here would count each region once per cell
		foreach(var c in map.Cells().Where(c => map[c.X, c.Y] && !seen.Contains((c.X, c.Y)))) {
			int size = 0;
			// walls stop the fill; the border callback is not needed here
			new FloodAnalyser<bool>().Fill(map, c.X, c.Y, (x, y) => !map[x, y], (x, y) => { seen.Add((x, y)); size++; }, (x, y) => { });
			sizes.Add(size);
		}
		return sizes;
	}

	[Fact]
	public void Cave_GenerationLeavesOneSectionAndDisplays() {
		RNG rng = new XORShift64RNG(1);
		Map<bool> cave = new CaveGenerator().GenerateCave(32, 32, 3, 4, 3, 0.45f, rng);
		cave.Smoothen();
		cave = cave.Shrink();
		List<int> before = Sections(cave);
		// the seed must leave several sections, or hiding would have nothing to remove
		Assert.True(before.Count > 1);
		cave.HideInsignificantSections();
		// exactly one section remains, and it is the largest one found before
		Assert.Equal(new[] { before.Max() }, Sections(cave));
		string[] lines = cave.ToDisplay().Split(Environment.NewLine);
		// 32 rows each ending in a newline split into 33 pieces, the last one empty
		Assert.Equal(33, lines.Length);
		Assert.Equal(new string('#', 32), lines[0]);
		Assert.All(cave.Cells(), c => Assert.Equal(cave[c.X, c.Y] ? ' ' : '#', lines[c.Y][c.X]));
		Map<CaveCell> cells = new CaveConverter().Convert(cave, rng);
		// a cell becomes a wall exactly where the boolean map is closed
		Assert.All(cave.Cells(), c => Assert.Equal(!cave[c.X, c.Y], cells[c.X, c.Y].IsWall));
	}

	[Fact]
	public void CaveGenerator_WallsAboveWallLimitAndOpensBelowOpenLimit() {
		RNG rng = new XORShift64RNG(1);
		// all inner cells open: inner corners see five border walls, more than four
		Assert.Equal(Rows("######", "##  ##", "#    #", "#    #", "##  ##", "######"), new CaveGenerator().GenerateCave(6, 6, 1, 4, 3, 0f, rng).ToDisplay());
		// inner walls open: eight wall neighbours are fewer than nine
		Assert.Equal(Rows("#####", "#   #", "#   #", "#####"), new CaveGenerator().GenerateCave(5, 4, 1, 8, 9, 1f, rng).ToDisplay());
		// with 0 as the third argument and the same limits, every cell of a 4x3 map comes out
		// walled
		Assert.Equal(Rows("####", "####", "####"), new CaveGenerator().GenerateCave(4, 3, 0, 8, 9, 1f, rng).ToDisplay());
	}

	[Fact]
	public void Smoothen_WallsCellsBetweenTwoWallsWithOpenDiagonal() {
		// up is +y, the next row; the later cell of each diagonal pair is walled
		Map<bool> map = Parse(" # ", "  #", "   ");
		map.Smoothen();
		// walls at (1,0) and (2,1) have open corners (2,0) and (1,1); only (2,0) is walled, giving
		// row 0 " ##"
		Assert.Equal(Rows(" ##", "  #", "   "), map.ToDisplay());
		map = Parse("   ", "#  ", " # ");
		map.Smoothen();
		// walls at (0,1) and (1,2) leave (1,1) and (0,2) open; (1,1) is walled, giving row 1 "## "
		Assert.Equal(Rows("   ", "## ", " # "), map.ToDisplay());
		map = Parse("   ", "#  ", "## ");
		map.Smoothen();
		// the pair (0,1) and (1,2) already has its corner (0,2) walled, so nothing changes
		Assert.Equal(Rows("   ", "#  ", "## "), map.ToDisplay());
	}

	[Fact]
	public void Shrink_ClosesPocketsAndOpensPinchedWalls() {
		// the one-wide wall column between two 2x2 rooms opens, joining them into one five-wide
		// room
		Assert.Equal(Rows("#######", "#     #", "#     #", "#######"), Parse("#######", "#  #  #", "#  #  #", "#######").Shrink().ToDisplay());
		// the lone open cell at (2,3) is closed
		Assert.Equal(Rows("#####", "#   #", "#   #", "#####", "#####"), Parse("#####", "#   #", "#   #", "## ##", "#####").Shrink().ToDisplay());
	}

	[Fact]
	public void HideInsignificantSections_KeepsOnlyTheLargest() {
		Map<bool> map = Parse("#######", "#  # ##", "#  ## #", "#######");
		map.HideInsignificantSections();
		// the 2x2 room of four cells is kept; the single cells at (4,1) and (5,2) are walled
		Assert.Equal(Rows("#######", "#  ####", "#  ####", "#######"), map.ToDisplay());
	}
}
