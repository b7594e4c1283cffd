/*
 * Tests dungeon generation and its helpers: maze carving, rooms and doors added to a maze, room
 * splitting with an optional circular mask, floor areas, room types, display and exits, cell
 * collision, area distance and split sizes. Most generator tests finish with Unreached, which
 * floods from one floor cell and counts the floor cells it misses. Parse builds hand-drawn maps
 * where '?' leaves a null cell.
 */
using System;
using System.Linq;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells;
using CaldeLia.Maps.Cells.Dungeon;
using CaldeLia.Maps.Entities;
using CaldeLia.Maps.Generators.Dungeon;
using CaldeLia.Maps.Generators.Type;
using CaldeLia.Maps.Operations;
using Xunit;

public class DungeonTests {
	/// <summary>
	/// blocks movement but lets sight through, standing in as the door the generators place and
	/// Parse adds for 'D'
	/// </summary>
	class Door : MapEntity, IColliderEntity {
		public CellCollisionType CollisionType => CellCollisionType.Impassable | CellCollisionType.Transparent;
	}

	/// <summary>
	/// floor cells not reachable from the first floor cell
	/// </summary>
	static int Unreached(Map<DungeonCell> map) {
		var floors = map.Cells().Where(c => map[c.X, c.Y] is FloorCell).ToArray();
		int reached = 0;
		new FloodAnalyser<DungeonCell>().Fill(map, floors[0].X, floors[0].Y, (x, y) => !(map[x, y] is FloorCell), (x, y) => reached++, (x, y) => { });
		return floors.Length - reached;
	}

	static bool Border(Map<DungeonCell> map, int x, int y) => x == 0 || y == 0 || x == map.Width - 1 || y == map.Height - 1;

	static DungeonMap Parse(params string[] rows) {
		// rows[0] is y = 0; '#' wall, ' ' floor, 'D' floor with a door
		DungeonMap map = new DungeonMap(rows[0].Length, rows.Length);
		foreach(var c in map.Cells()) {
			char s = rows[c.Y][c.X];
			FloorCell floor = s == '#' ? null : new FloorCell();
			if(s == 'D')
				floor.AddObject(new Door());
			// the cast gives the ?? expression the type DungeonCell so floor and wall share one
			// branch
			map[c.X, c.Y] = s == '?' ? null : floor ?? (DungeonCell)new WallCell();
		}
		return map;
	}

	[Theory]
	[InlineData(3)]
	[InlineData(85000000000)]  // draws the last column and row as start
	public void MazeGenerator_CarvesConnectedMazeWithWalledEvenBorder(long seed) {
		DungeonMap maze = new MazeGenerator(new XORShift64RNG(seed)).Generate(20, 14, 0.3f);
		foreach(var c in maze.Cells()) {
			// both-odd cells inside column 19 and row 13 must be floor; both-even cells, the
			// border, column 18 and row 12 must be wall; the cells between are left unchecked
			bool odd = (c.X & 1) == 1 && (c.Y & 1) == 1 && c.X < 19 && c.Y < 13;
			bool even = (c.X & 1) == 0 && (c.Y & 1) == 0;
			if(odd || even || Border(maze, c.X, c.Y) || c.X == 18 || c.Y == 12)
				Assert.Equal(odd ? DungeonCellType.Floor : DungeonCellType.Wall, maze[c.X, c.Y].Type);
		}
		Assert.Equal(0, Unreached(maze));
	}

	[Fact]
	public void DungeonFromMazeGenerator_AddsConnectedRoomsWithDoors() {
		RNG rng = new XORShift64RNG(5);
		DungeonMap map = new MazeGenerator(rng).Generate(41, 31, 0.3f);
		// the factory supplies each door and the predicate tells the generator which entities are
		// doors
		new DungeonFromMazeGenerator(rng, (x, y, d) => new Door(), e => e is Door).GenerateDungeon(map, 0.3f);
		Assert.NotEmpty(map.Areas);
		Assert.All(map.Areas.SelectMany(a => a.Cells), c => Assert.IsType<FloorCell>(map[c.X, c.Y]));
		Assert.Contains(map.Cells(), c => map[c.X, c.Y].Objects.Any());
		Assert.All(map.Cells().Where(c => Border(map, c.X, c.Y)), c => Assert.IsType<WallCell>(map[c.X, c.Y]));
		Assert.Equal(0, Unreached(map));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DungeonGenerator_GeneratesConnectedRooms(bool mask) {
		// the mask is only tried when mask is true; null leaves the rooms unmasked
		DungeonGeneratorParameters parameters = new DungeonGeneratorParameters { DungeonMaskCreator = mask ? new CircularOddsMaskCreator(0.5f) : null };
		DungeonMap map = new DungeonGenerator((x, y) => new Door()).Generate(new XORShift64RNG(7), 41, 41, parameters);
		Assert.True(map.Areas.Count() > 3);
		foreach(var c in map.Cells()) {
			Assert.NotNull(map[c.X, c.Y]);
			if(Border(map, c.X, c.Y))
				Assert.IsType<WallCell>(map[c.X, c.Y]);
			else if(map[c.X, c.Y] is FloorCell)
				Assert.NotNull(map.GetArea(c.X, c.Y));
		}
		Assert.Contains(map.Cells(), c => map[c.X, c.Y].Objects.Any());
		Assert.Equal(0, Unreached(map));
	}

	[Fact]
	public void CircularOddsMaskCreator_FallsOffOutsideFactor() {
		CircularOddsMaskCreator mask = new CircularOddsMaskCreator(0.5f);
		Assert.Equal(1f, mask.CreateOdds(15, 20, 41, 41));
		Assert.Equal(0.25f, mask.CreateOdds(5, 20, 41, 41), 4);
		Assert.Equal(0f, mask.CreateOdds(0, 0, 41, 41));
	}

	[Fact]
	public void AreaCreator_MakesRunsAndMergesSingleCells() {
		DungeonMap map = Parse(
			"#######",
			"#   # #",
			"## ## #",
			"##### #",
			"#######");
		// row 1's run (1..3,1) absorbs the lone cell (2,2) into an area of 4; column x = 5 from y
		// = 1 to 3 forms an area of 3
		new AreaCreator().CreateFloorAreas(map);
		Assert.Equal(new[] { 3, 4 }, map.Areas.Select(a => a.Size).OrderBy(s => s));
		Assert.Equal(4, map.GetArea(2, 2).Size);
		Assert.Equal(3, map.GetArea(5, 3).BoundaryHeight);
		// a cell outside the map has no area
		Assert.Null(map.GetArea(-1, 0));
	}

	[Fact]
	public void RoomTypeGenerator_PicksFromNonNullChancesAndSkipsTheRest() {
		CellArea big = new CellArea(), small = new CellArea();
		big.AddCell(1, 1);
		big.AddCell(1, 2);
		small.AddCell(3, 3);
		RoomTypeGenerator generator = new RoomTypeGenerator();
		generator.Add(a => a.Size > 1 ? new RoomTypeChance(7, 1) : null);
		generator.Add(a => new RoomTypeChance(8, 0));
		generator.Add(a => null);
		// big gets type 7 from the first factory; small gets null from it, and neither area takes
		// a type from the second factory, whose second argument is 0
		var types = generator.GenerateRoomTypes(new[] { big, small }, new XORShift64RNG(1)).ToArray();
		Assert.Single(types);
		Assert.Same(big, types[0].Item1);
		Assert.Equal(7, types[0].Item2);
	}

	[Fact]
	public void Dungeon_ToDisplayAndHasExit() {
		DungeonMap map = Parse(
			"#####",
			"#D# #",
			"##? #",
			"#####");
		string n = Environment.NewLine;
		// a null cell shows as '?' and a door as 'D'
		Assert.Equal($"#####{n}#D# #{n}##? #{n}#####{n}", map.ToDisplay());
		// the entity mapper replaces the door's glyph
		Assert.Equal($"#####{n}#x# #{n}##? #{n}#####{n}", map.ToDisplay(e => 'x'));
		CellArea door = new CellArea(), room = new CellArea();
		door.AddCell(1, 1);
		room.AddCell(3, 1);
		// (1,1) is closed by walls, so it counts as having an exit only if its door is accepted
		Assert.True(map.HasExit(door, e => e is Door));
		Assert.False(map.HasExit(door, e => false));
		Assert.True(map.HasExit(room, e => false));
		map[3, 2] = new WallCell();
		// walling (3,2) removes the room's only open neighbour; adding the border cell (4,2) gives
		// no exit either
		Assert.False(map.HasExit(room, e => false));
		room.AddCell(4, 2);  // on the border
		Assert.False(map.HasExit(room, e => false));
		CellArea besidenull = new CellArea();
		besidenull.AddCell(3, 2);
		// (3,2) now borders the null cell (2,2), which counts as an exit
		Assert.True(map.HasExit(besidenull, e => false));
	}

	[Fact]
	public void FloorCell_CollisionCombinesColliderEntities() {
		FloorCell cell = new FloorCell();
		cell.AddObject(new MapEntity());
		Assert.True(cell.CollisionType.IsPassable());
		cell.AddCharacter(new Door());
		// a plain entity leaves the cell passable; the collider entity's type becomes the cell's
		Assert.Equal(CellCollisionType.Impassable | CellCollisionType.Transparent, cell.CollisionType);
		Assert.False(cell.CollisionType.IsPassable());
	}

	[Fact]
	public void CellArea_GetDistanceCountsPastCommonPrefix() {
		// after the common prefix {1}, 2 + 1 remaining bytes give 3; an empty area against {5, 6}
		// gives 2
		Assert.Equal(3, new CellArea(new byte[] { 1, 2, 3 }).GetDistance(new CellArea(new byte[] { 1, 4 })));
		Assert.Equal(0, new CellArea(new byte[] { 1, 2 }).GetDistance(new CellArea(new byte[] { 1, 2 })));
		Assert.Equal(2, new CellArea(new byte[0]).GetDistance(new CellArea(new byte[] { 5, 6 })));
	}

	[Fact]
	public void SplitLocation_FitsLinesWithRoomOnBothSidesAndWallsAtTheEnds() {
		SplitLocation location = new SplitLocation(0, 0, 3, 4, 3, 5);
		Assert.True(location.XSplitPossible && location.YSplitPossible);
		Assert.Equal(5, location.VerticalSize);
		Assert.Equal(8, location.HorizontalSize);
		// lowering the third argument from 3 to 2, or a negative fourth, rules out the x split; a
		// negative third rules out the y split
		Assert.False(new SplitLocation(0, 0, 2, 4, 3, 5).XSplitPossible);
		Assert.False(new SplitLocation(0, 0, 3, -1, 3, 5).XSplitPossible);
		Assert.False(new SplitLocation(0, 0, -1, 4, 3, 5).YSplitPossible);
	}
}
