/*
 * Turns a maze already written into a DungeonMap into rooms, corridors and doors by changing the
 * map in place. GenerateDungeon runs three passes in a fixed order: Sparsify shortens or
 * reconnects dead-end corridors, GenerateRooms flood-fills regions into floor rooms and digs at
 * least one opening for each, and ClearSingleBlocks turns cells with no wall classification into
 * floor. Rooms over MAXROOMSIZE cells are cut recursively by SplitArea with a wall line and a door
 * in it, and each finished room is registered with map.AddArea. All random choices go through the
 * one injected RNG, and doors are made and recognised only through the two injected delegates.
 */
using System;
using System.Collections.Generic;
using CaldeLia.Core.Collections;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Logs;
using CaldeLia.Core.Random;
using CaldeLia.Math;
using CaldeLia.Math.Helpers;
using CaldeLia.Maps.Cells;
using CaldeLia.Maps.Cells.Dungeon;
using CaldeLia.Maps.Classification;
using CaldeLia.Maps.Classification.Dungeon;
using CaldeLia.Maps.Entities;
using System.Linq;

namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// generates a dungeon based on maze algorithm
	/// </summary>
	public class DungeonFromMazeGenerator {

		/// <summary>
		/// Source of every random choice: breakthroughs, exit cells and directions, extra doors and
		/// split locations.
		/// </summary>
		readonly RNG rng;
		/// <summary>
		/// CreateOpening and SplitArea accept a door only where this classifier's result holds both
		/// Up and Down or both Left and Right.
		/// </summary>
		readonly CellClassifier<DungeonCell> wallclassifier = new CellClassifier<DungeonCell>(c => c is WallCell, 1);
		/// <summary>
		/// Used only by DetermineDeadend, where a result with exactly one flag marks a dead end.
		/// </summary>
		readonly CellClassifier<DungeonCell> floorclassifier = new CellClassifier<DungeonCell>(c => c is FloorCell, 1);
		/// <summary>
		/// Called with the door's coordinates and the wall classification there; SetDoor attaches
		/// the returned entity to a floor cell.
		/// </summary>
		readonly Func<int, int, Direction2, MapEntity> doorcreator;
		/// <summary>
		/// Cells holding a matching object stop exit rays and split-line checks, are left out of
		/// GetIndependentAreas, and protect their neighbours in ClearSingleBlocks.
		/// </summary>
		readonly Func<MapEntity, bool> doorpredicate; 
		/// <summary>
		/// Compared after the exit is dug, so corridor cells added by CreateOpening count toward
		/// this limit.
		/// </summary>
		const int MAXROOMSIZE = 35;

		/// <summary>
		/// creates a new dungeon from maze generator
		/// </summary>
		/// <param name="rng">random number generator for generation</param>
		/// <param name="doorcreator">creates door entities</param>
		/// <param name="doorpredicate">used to detect doors</param>
		public DungeonFromMazeGenerator(RNG rng, Func<int, int, Direction2, MapEntity> doorcreator, Func<MapEntity, bool> doorpredicate) {
			this.rng = rng;
			this.doorcreator = doorcreator;
			this.doorpredicate = doorpredicate;
		}

		/// <summary>
		/// generates a dungeon within a map previously filled with maze data
		/// </summary>
		/// <param name="map">map already filled with maze data</param>
		/// <param name="multipledoors">chance of having another assigned door</param>
		public void GenerateDungeon(DungeonMap map, float multipledoors) {
			// Four runs, each dead end having a 20% chance per run to break into floor two cells
			// away. Rooms are grown only after corridors settle, and ClearSingleBlocks needs the
			// doors placed by room generation.
			Sparsify(map, 4, 0.2f);
			GenerateRooms(map, multipledoors);
			ClearSingleBlocks(map);
		}

		/// <summary>
		/// An interior cell whose wall classification is None becomes floor unless one of its four
		/// neighbours holds a door; border rows and columns are never touched.
		/// </summary>
		void ClearSingleBlocks(DungeonMap map) {
			for(int y = 1; y < map.Height-1; ++y)
				for(int x = 1; x < map.Width-1; ++x) {
					if(wallclassifier.Classify(map, x, y) != Direction2.None)
						continue;
					if(map[x + 1, y].Objects.Any(o => doorpredicate(o)) || map[x - 1, y].Objects.Any(o => doorpredicate(o)) || map[x, y + 1].Objects.Any(o => doorpredicate(o)) || map[x, y - 1].Objects.Any(o => doorpredicate(o)))
						continue;
					map[x, y] = new FloorCell();
				}
		}

		/// <summary>
		/// Scans interior cells row by row; each cell the classifier reports as exactly Middle
		/// (with the extra flag set) seeds one room.
		/// </summary>
		void GenerateRooms(DungeonMap map, float multipledoors) {
			for(int y = 1; y < map.Height-1; ++y)
				for(int x = 1; x < map.Width-1; ++x) {
					if(wallclassifier.Classify(map, x, y, true) != Direction2.Middle)
						continue;
					FloodFillRoom(map, x, y, multipledoors);
				}
		}

		/// <summary>
		/// Collects, for every room cell, the directions in which outside floor can be reached. The
		/// do-while always digs one opening; more follow while candidates remain and
		/// rng.NextFloat() &lt;= multipledoors. Each direction is used at most once, so a room gets
		/// at most four openings here.
		/// </summary>
		void GenerateRoomExit(DungeonMap map, CellArea room, float multipledoors) {
			List<Tuple<Vector2i, List<Direction2>>> directions = new List<Tuple<Vector2i, List<Direction2>>>();
			foreach(Vector2i cell in room.Cells) {
				List<Direction2> roomdirections = new List<Direction2>();
				if(HasExternAreaInDirection(map, cell.X, cell.Y, 1, 0, room))
					roomdirections.Add(Direction2.Right);
				if(HasExternAreaInDirection(map, cell.X, cell.Y, -1, 0, room))
					roomdirections.Add(Direction2.Left);
				if(HasExternAreaInDirection(map, cell.X, cell.Y, 0, 1, room))
					roomdirections.Add(Direction2.Up);
				if(HasExternAreaInDirection(map, cell.X, cell.Y, 0, -1, room))
					roomdirections.Add(Direction2.Down);
				if(roomdirections.Count > 0)
					directions.Add(new Tuple<Vector2i, List<Direction2>>(cell, roomdirections));
			}
			// A room that sees no outside floor in any direction cannot be connected, so
			// generation fails.
			if(directions.Count == 0)
				throw new DungeonGeneratorException(map, "Unable to connect room");
			do {
				int index = rng.NextInt(directions.Count);
				Tuple<Vector2i, List<Direction2>> cell = directions[index];
				int dirindex = rng.NextInt(cell.Item2.Count);
				Direction2 direction = cell.Item2[dirindex];
				CreateOpening(map, cell.Item1.X, cell.Item1.Y, direction, room);
				foreach(Tuple<Vector2i, List<Direction2>> tuple in directions)
					tuple.Item2.RemoveAll(i => i == direction);
				// Also strips the opposite direction from cells in the neighbouring columns (or
				// rows): after an Up opening from (5,5), cells at (4,5) or (6,3) lose Down, while
				// (6,7) keeps it.
				foreach(Tuple<Vector2i, List<Direction2>> tuple in directions) {
					switch(direction) {
						case Direction2.Up:
						case Direction2.Down:
							if(tuple.Item1.X == cell.Item1.X - 1 || tuple.Item1.X == cell.Item1.X + 1) {
								if(tuple.Item1.Y >= cell.Item1.Y)
									tuple.Item2.Remove(Direction2.Up);
								if(tuple.Item1.Y <= cell.Item1.Y)
									tuple.Item2.Remove(Direction2.Down);
							}
							break;
						case Direction2.Right:
						case Direction2.Left:
							if(tuple.Item1.Y == cell.Item1.Y - 1 || tuple.Item1.Y == cell.Item1.Y + 1) {
								if(tuple.Item1.X >= cell.Item1.X)
									tuple.Item2.Remove(Direction2.Left);
								if(tuple.Item1.X <= cell.Item1.X)
									tuple.Item2.Remove(Direction2.Right);
							}
							break;
					}
				}
				// Cells with no directions left are dropped; an empty list ends the loop.
				directions.RemoveAll(d => d.Item2.Count == 0);
			} while(directions.Count > 0 && rng.NextFloat() <= multipledoors);
		}

		/// <summary>
		/// The HashSet worklist is drained in whatever order First() gives, which does not change
		/// the final set of cells.
		/// </summary>
		void FloodFillRoom(DungeonMap map, int x, int y, float multipledoors) {
			HashSet<Vector2i> stack = new HashSet<Vector2i> { new Vector2i(x, y) };
			HashSet<Vector2i> cells = new HashSet<Vector2i> { new Vector2i(x, y) };
			while(stack.Count > 0) {
				Vector2i cell = stack.First();
				stack.Remove(cell);
				AddDirection(map, cell.X, cell.Y, -1, 0, stack, cells);
				AddDirection(map, cell.X, cell.Y, 1, 0, stack, cells);
				AddDirection(map, cell.X, cell.Y, 0, 1, stack, cells);
				AddDirection(map, cell.X, cell.Y, 0, -1, stack, cells);
			}
			CellArea area = new CellArea();
			cells.Foreach(c => {
				map[c.X, c.Y] = new FloorCell();
				area.AddCell(c);
			});
			if(area.Size == 0)
				throw new DungeonGeneratorException(map, "Area without cells detected");
			GenerateRoomExit(map, area, multipledoors);
			if(area.Size <= MAXROOMSIZE)
				map.AddArea(area);
			else
				SplitArea(map, area, multipledoors);
		}

		/// <summary>
		/// Walks from a room cell along the direction, turning each cell outside the area into
		/// floor and adding it to the area, until it meets floor outside the area. Callers pick
		/// directions where HasExternAreaInDirection found such floor, which is what ends the walk.
		/// </summary>
		void CreateOpening(DungeonMap map, int x, int y, Direction2 direction, CellArea area) {
			int dx, dy;
			direction.GetOffset(out dx, out dy);
			while(true) {
				if(!area.HasLocation(x, y)) {
					if(map[x, y].Type == DungeonCellType.Floor) {
						// The last cell before the outside floor gets a door only if it sits
						// between walls on two opposite sides; otherwise the opening stays
						// doorless.
						Direction2 classification = wallclassifier.Classify(map, x - dx, y - dy);
						if((classification & (Direction2.Up | Direction2.Down)) == (Direction2.Up | Direction2.Down) || (classification & (Direction2.Right | Direction2.Left)) == (Direction2.Right | Direction2.Left))
							SetDoor(map, x - dx, y - dy);
						return;
					}
					map[x, y] = new FloorCell();
					area.AddCell(x, y);
				}
				x += dx;
				y += dy;
			}
		}

		bool IsExternalFloor(DungeonMap map, int x, int y, CellArea area) {
			if(area.HasLocation(x, y))
				return false;
			return map[x, y].Type == DungeonCellType.Floor;
		}

		/// <summary>
		/// Casts a ray from (x,y) by (dx,dy) and returns true at the first floor outside the area.
		/// It gives up when leaving the map, meeting a door, or reaching a wall whose sideways
		/// neighbours (x+dy,y+dx) or (x-dy,y-dx) are outside floor, so a corridor dug later never
		/// runs right beside another passage.
		/// </summary>
		bool HasExternAreaInDirection(DungeonMap map, int x, int y, int dx, int dy, CellArea area) {
			while(true) {
				if(!map.IsValid(x, y))
					return false;
				DungeonCell cell = map[x, y];
				if(cell.Type == DungeonCellType.Floor && cell.Objects.Any(o => doorpredicate(o)))
					return false;
				if(cell.Type == DungeonCellType.Wall && (IsExternalFloor(map, x + dy, y + dx, area) || IsExternalFloor(map, x - dy, y - dx, area)))
					return false;
				if(!area.HasLocation(x, y) && cell.Type == DungeonCellType.Floor)
					return true;
				x += dx;
				y += dy;
			}
		}

		/// <summary>
		/// splits an area into several smaller areas
		/// </summary>
		/// <param name="map">map segment which is split</param>
		/// <param name="area">area which is split</param>
		/// <param name="multipledoors">chance of having another assigned door</param>
		public void SplitArea(DungeonMap map, CellArea area, float multipledoors) {
			int dx, dy;
			HashSet<Vector2i> areacells = new HashSet<Vector2i>(area.Cells);
			// With no candidate cell the oversized area is kept whole, with a warning.
			SplitLocation location = DetermineSplit(map, area);
			if(location == null) {
				Logger.Warning(this, "Unable to split area, no valid split locations");
				map.AddArea(area);
				return;
			}
			// dx=0,dy=1 draws the wall along y; it is chosen when no X split exists, or when a Y
			// split exists and VerticalSize is smaller than HorizontalSize. Otherwise the line
			// runs along x.
			if(!location.XSplitPossible || location.YSplitPossible && location.VerticalSize < location.HorizontalSize) {
				dx = 0;
				dy = 1;
			}
			else if(location.XSplitPossible) {
				dx = 1;
				dy = 0;
			}
			else {
				throw new DungeonGeneratorException(map, "Invalid split location");
			}
			// Walls are drawn outward both ways until each side meets an existing wall; the chosen
			// cell then becomes the door, the only gap in the line.
			CreateSplitLine(map, location.X, location.Y, dx, dy, areacells);
			CreateSplitLine(map, location.X, location.Y, -dx, -dy, areacells);
			SetDoor(map, location.X, location.Y);
			// With walls on two opposite sides of the door, at most two pieces can touch it.
			Direction2 classification = wallclassifier.Classify(map, location.X, location.Y);
			if((classification & (Direction2.Up | Direction2.Down)) != (Direction2.Up | Direction2.Down) && (classification & (Direction2.Right | Direction2.Left)) != (Direction2.Right | Direction2.Left))
				throw new DungeonGeneratorException(map, "Invalid door after split");

			// add the door cell to every split area adjacent to it
			CellArea[] areas = GetIndependentAreas(map, area.Cells).ToArray();
			Vector2i splitcell = new Vector2i(location.X, location.Y);
			foreach(CellArea independentarea in areas) {
				foreach(Vector2i neighbor in GetFloorPattern(splitcell))
					if(independentarea.HasLocation(neighbor))
						independentarea.AddCell(splitcell);
			}
			
			// With more than two pieces some cannot touch the door, so any piece without an exit
			// per map.HasExit gets one dug.
			bool createexit = areas.Length > 2;
			foreach(CellArea splitarea in areas) {
				if(splitarea.Size == 0)
					throw new DungeonGeneratorException(map, area, "Invalid split");
				if(createexit && !map.HasExit(splitarea, doorpredicate))
					GenerateRoomExit(map, splitarea, multipledoors);
				if(splitarea.Size <= MAXROOMSIZE)
					map.AddArea(splitarea);
				else
					SplitArea(map, splitarea, multipledoors);
			}
		}

		/// <summary>
		/// Removes walls and door-holding cells, then yields 4-connected components one at a time
		/// using an explicit stack.
		/// </summary>
		IEnumerable<CellArea> GetIndependentAreas(DungeonMap map, IEnumerable<Vector2i> cells) {
			HashSet<Vector2i> areacells = new HashSet<Vector2i>(cells);
			areacells.RemoveWhere(c => { DungeonCell cell = map[c.X, c.Y]; return cell.Type == DungeonCellType.Wall || cell.Objects.Any(o => doorpredicate(o)); });
			while(areacells.Count > 0) {
				Vector2i cell = areacells.First();
				CellArea area = new CellArea();
				Stack<Vector2i> stack = new Stack<Vector2i>();
				stack.Push(cell);
				areacells.Remove(cell);
				area.AddCell(cell);
				while(stack.Count > 0) {
					cell = stack.Pop();
					foreach(Vector2i offset in GetFloorPattern(cell)) {
						if(areacells.Contains(offset)) {
							stack.Push(offset);
							areacells.Remove(offset);
							area.AddCell(offset);
						}
					}
				}
				yield return area;
			}
		}

		IEnumerable<Vector2i> GetFloorPattern(Vector2i cell) {
			yield return new Vector2i(cell.X + 1, cell.Y);
			yield return new Vector2i(cell.X - 1, cell.Y);
			yield return new Vector2i(cell.X, cell.Y + 1);
			yield return new Vector2i(cell.X, cell.Y - 1);
		}

		/// <summary>
		/// Starts one step past (x,y) and writes WallCell until it reaches an existing wall,
		/// removing each visited position from areacells.
		/// </summary>
		void CreateSplitLine(DungeonMap map, int x, int y, int dx, int dy, HashSet<Vector2i> areacells) {
			x += dx;
			y += dy;
			while(true) {
				areacells.Remove(new Vector2i(x, y));
				if(map[x, y].Type == DungeonCellType.Wall)
					return;
				map[x, y] = new WallCell();
				x += dx;
				y += dy;
			}
		}

		/// <summary>
		/// checks whether a split can be performed at a given location
		/// </summary>
		/// <param name="map">map with dungeon rooms</param>
		/// <param name="area">area to split</param>
		/// <param name="startx">x-index of the split start</param>
		/// <param name="starty">y-index of the split start</param>
		/// <param name="dx">x-step of the wall</param>
		/// <param name="dy">y-step of the wall</param>
		/// <param name="distance">distance of the split</param>
		public bool CheckSplitLine(DungeonMap map, CellArea area, int startx, int starty, int dx, int dy, int distance) {
			// Positions are (startx+i*dy, starty+i*dx), so for dx=0,dy=1 the walk moves along x.
			// Floor with a door fails; floor outside the area is skipped; the ends i=-1 and
			// i=distance are checked only for doors; inner cells fail when a wall lies one step
			// along (dx,dy) either way.
			for(int i = -1; i <= distance; ++i) {
				int x = startx + i*dy;
				int y = starty + i*dx;
				FloorCell cell = map.GetCell<FloorCell>(x, y);
				if(cell != null) {
					if(cell.Objects.Any(o => doorpredicate(o)))
						return false;
					if(!area.HasLocation(x, y))
						continue;
					if(i < 0 || i >= distance)
						continue;
					if(map[x + dx, y + dy].Type == DungeonCellType.Wall || map[x - dx, y - dy].Type == DungeonCellType.Wall)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Example: up 3, down 4, left 2, right 5 allows the horizontal split, since up and down
		/// exceed 2 and left and right reach walls, but not the vertical one, since left is only 2.
		/// One qualifying cell is picked uniformly.
		/// </summary>
		SplitLocation DetermineSplit(DungeonMap map, CellArea area) {
			List<SplitLocation> locations = new List<SplitLocation>();
			foreach(Vector2i cell in area.Cells) {
				int left = GetDistanceToWall(map, cell.X, cell.Y, -1, 0, area);
				int right = GetDistanceToWall(map, cell.X, cell.Y, 1, 0, area);
				int up = GetDistanceToWall(map, cell.X, cell.Y, 0, 1, area);
				int down = GetDistanceToWall(map, cell.X, cell.Y, 0, -1, area);
				bool containshorizontalsplit = up > 2 && down > 2 && right != -1 && left != -1;
				bool containsverticalsplit = right > 2 && left > 2 && up != -1 && down != -1;
				if(!(containshorizontalsplit || containsverticalsplit))
					continue;
				locations.Add(new SplitLocation(cell.X, cell.Y, up, right, down, left));
			}
			if(locations.Count == 0)
				return null;
			return locations[rng.NextInt(locations.Count)];
		}

		/// <summary>
		/// The start cell counts 0, so a wall two cells away gives 2; -1 means the map edge or a
		/// non-wall cell outside the area came first.
		/// </summary>
		int GetDistanceToWall(DungeonMap map, int x, int y, int dx, int dy, CellArea area) {
			int distance = 0;
			while(true) {
				if(!map.IsValid(x, y))
					return -1;
				if(map[x, y].Type == DungeonCellType.Wall)
					return distance;
				if(!area.HasLocation(x, y))
					return -1;
				x += dx;
				y += dy;
				++distance;
			}
		}

		/// <summary>
		/// An existing floor cell keeps its objects and gains the door; any other cell is replaced
		/// by a new floor holding it. The door's direction is classified before the replacement.
		/// </summary>
		void SetDoor(DungeonMap map, int x, int y) {
			DungeonCell cell = map[x, y];
			if(cell is FloorCell)
				((FloorCell) cell).AddObject(doorcreator(x, y, wallclassifier.Classify(map, x, y)));
			else {
				FloorCell floorcell = new FloorCell();
				floorcell.AddObject(doorcreator(x, y, wallclassifier.Classify(map, x, y)));
				map[x, y] = floorcell;
			}
		}

		/// <summary>
		/// Queues (x+dx,y+dy) unless already filled or queued, or unless the cell one step further
		/// is off the map or it or either sideways neighbour is floor. Example: growing right from
		/// (4,4) to (5,4) checks (6,4), (6,5) and (6,3).
		/// </summary>
		void AddDirection(DungeonMap map, int x, int y, int dx, int dy, HashSet<Vector2i> tracker, HashSet<Vector2i> filled) {
			Vector2i vector = new Vector2i(x + dx, y + dy);
			if(filled.Contains(vector) || tracker.Contains(vector))
				return;
			if(!map.IsValid(vector.X + dx, vector.Y + dy) ||
				map[vector.X + dx, vector.Y + dy].Type == DungeonCellType.Floor ||
				map[vector.X + dx + dy, vector.Y + dy + dx].Type == DungeonCellType.Floor ||
				map[vector.X + dx - dy, vector.Y + dy - dx].Type == DungeonCellType.Floor)
				return;
			filled.Add(vector);
			tracker.Add(vector);
		}

		/// <summary>
		/// sparsifies a dungeon structure by breaking mazes
		/// </summary>
		/// <param name="map">structure with maze data</param>
		/// <param name="runs">runs to do</param>
		/// <param name="breakthrough">chance to break through a wall on each iteration</param>
		void Sparsify(DungeonMap map, int runs, float breakthrough) {
			// The list is walked backwards so RemoveAt(i) never shifts an entry not yet visited in
			// this run.
			List<TrackerCell> deadends = new List<TrackerCell>(GetDeadEnds(map));
			while(runs-- > 0) {
				for(int i=deadends.Count-1; i >= 0; --i) {
					bool breakwall = rng.NextFloat() < breakthrough;
					TrackerCell deadend = deadends[i];
					Direction2 direction = Direction2.None;
					if(breakwall)
						direction = GetBreakthroughDirection(map, deadend.X, deadend.Y);
					int dx, dy;
					// A breakthrough joins the dead end to another passage, so it is no longer
					// tracked.
					if(breakwall && direction != Direction2.None) {
						
						direction.GetOffset(out dx, out dy);
						map[deadend.X + dx, deadend.Y + dy] = new FloorCell();
						deadends.RemoveAt(i);
					}
					else {
						// Walls the dead end and steps toward its single floor neighbour while the
						// next cell still faces the same way. Example: a straight three-cell
						// corridor into a junction loses all three cells; at a bend the walk stops
						// and the new facing is kept for the next run.
						deadend.Direction.GetOffset(out dx, out dy);
						while(DetermineDeadend(map, deadend.X, deadend.Y) == deadend.Direction) {
							map[deadend.X, deadend.Y] = new WallCell();
							deadend.X += dx;
							deadend.Y += dy;
						}
						deadend.Direction = DetermineDeadend(map, deadend.X, deadend.Y);
						// None means the cell now has other than exactly one floor neighbour, so
						// tracking ends.
						if(deadend.Direction == Direction2.None)
							deadends.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Collects each side with a wall right next to the cell and floor just behind it, checking
		/// bounds two cells out, then lets GetRandomDirection choose one; Sparsify treats None as
		/// no option.
		/// </summary>
		Direction2 GetBreakthroughDirection(DungeonMap map, int x, int y) {
			Direction2 directions = Direction2.None;
			if(map.IsValid(x - 2, y) && map[x - 1, y].Type == DungeonCellType.Wall && map[x - 2, y].Type == DungeonCellType.Floor)
				directions |= Direction2.Left;
			if(map.IsValid(x + 2, y) && map[x + 1, y].Type == DungeonCellType.Wall && map[x + 2, y].Type == DungeonCellType.Floor)
				directions |= Direction2.Right;
			if(map.IsValid(x, y - 2) && map[x, y - 1].Type == DungeonCellType.Wall && map[x, y - 2].Type == DungeonCellType.Floor)
				directions |= Direction2.Down;
			if(map.IsValid(x, y + 2) && map[x, y + 1].Type == DungeonCellType.Wall && map[x, y + 2].Type == DungeonCellType.Floor)
				directions |= Direction2.Up;
			return directions.GetRandomDirection(rng);
		}

		/// <summary>
		/// Yields interior dead ends paired with the direction DetermineDeadend found.
		/// </summary>
		IEnumerable<TrackerCell> GetDeadEnds(DungeonMap map) {
			for(int y = 1; y < map.Height-1; ++y)
				for(int x = 1; x < map.Width-1; ++x) {
					Direction2 direction = DetermineDeadend(map, x, y);
					if(direction == Direction2.None)
						continue;
					yield return new TrackerCell(x, y, direction);
				}
		}
		
		/// <summary>
		/// A dead end is a floor cell whose floor classification has exactly one set bit; that flag
		/// is returned, anything else gives None.
		/// </summary>
		Direction2 DetermineDeadend(DungeonMap map, int x, int y) {
			if(map[x, y].Type != DungeonCellType.Floor)
				return Direction2.None;
			Direction2 neighbors = floorclassifier.Classify(map, x, y);
			if(MathCore.NumberOfSetBits((int)neighbors) != 1)
				return Direction2.None;
			return neighbors;
		}

	}
}
