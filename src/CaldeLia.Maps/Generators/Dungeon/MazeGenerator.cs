/*
 * Carves a maze on a grid where only cells with odd coordinates start open (null) and all others
 * are wall. A random tracker is picked from a list each step. While an open cell lies two steps
 * away, the tracker keeps its heading, or turns to a random open direction when that heading is
 * blocked or with chance complexity, and carves the wall between and the target cell. Trackers
 * with nowhere to go are dropped, and the maze is finished when the list is empty.
 */
using System.Collections.Generic;
using CaldeLia.Core.Logs;
using CaldeLia.Core.Random;
using CaldeLia.Maps.Cells.Dungeon;
using CaldeLia.Math;
using CaldeLia.Math.Helpers;

namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// generator for mazes
	/// </summary>
	public class MazeGenerator {
		/// <summary>
		/// Shared by every Generate call, so each maze depends on all earlier draws.
		/// </summary>
		readonly RNG rng;

		/// <summary>
		/// Creates an instance of the <see cref="MazeGenerator"/> class.
		/// </summary>
		/// <param name="rng"></param>
		public MazeGenerator(RNG rng) {
			this.rng = rng;
		}

		/// <summary>
		/// generates a maze
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="complexity"></param>
		/// <returns></returns>
		public DungeonMap Generate(int width, int height, float complexity) {
			Logger.Info(this, $"Generating map ({width},{height})");
			List<TrackerCell> cellstack = new List<TrackerCell>();
			DungeonMap map = new DungeonMap(width, height);
			PrepareEmptyMap(map);

			// The start cell is forced to odd coordinates, because in this grid only odd cells are
			// ever left open, and kept off the last row and column, which an even size walls.
			cellstack.Add(new TrackerCell(1 + ((rng.NextInt((map.Width - 1) & ~1) >> 1) << 1), 1 + ((rng.NextInt((map.Height - 1) & ~1) >> 1) << 1), (Direction2)(1 << rng.NextInt(4))));

			// Example start: width 10 gives NextInt(8) rounded down to an even number, so x is 1,
			// 3, 5 or 7.
			while(cellstack.Count > 0) {
				int index = rng.NextInt(cellstack.Count);
				TrackerCell cell = cellstack[index];
				// Marking the cell floor keeps other trackers from targeting it.
				map[cell.X, cell.Y] = new FloorCell();
				if(HasUnvisited(map, cell.X, cell.Y, 2)) {
					// Higher complexity means more turns: the heading is redrawn when blocked or
					// when the draw falls below complexity.
					if(!IsUnvisited(map, cell.X, cell.Y, cell.Direction, 2) || rng.NextDouble() < complexity) {
						Direction2 direction = GetUnvisitedDirections(map, cell.X, cell.Y, 2);
						if(direction != 0) direction = direction.GetRandomDirection(rng);

						if(direction == 0) {
							cellstack.RemoveAt(index);
							continue;
						}
						cell.Direction = direction;
					}
					// A tracker stays listed at the current cell so that branches can grow from it
					// later.
					cellstack.Add(new TrackerCell(cell.X, cell.Y, cell.Direction));
					int x, y;
					cell.Direction.GetOffset(out x, out y);
					map[cell.X + x, cell.Y + y] = new FloorCell();
					if(map.IsValid(cell.X + (x << 1), cell.Y + (y << 1)))
						map[cell.X + (x << 1), cell.Y + (y << 1)] = new FloorCell();
					cell.X += (x << 1);
					cell.Y += (y << 1);
				} else {
					cellstack.RemoveAt(index);
				}
			}

			if((width & 1) == 0) {
				for(int d = 0; d < height; ++d) {
					map[width - 1, d] = new WallCell();
				}
			}

			if((height & 1) == 0) {
				for(int d = 0; d < width; ++d) {
					map[d, height - 1] = new WallCell();
				}
			}

			return map;
		}

		void PrepareEmptyMap(DungeonMap map) {
			for(int y = 0; y < map.Height; ++y) {
				for(int x = 0; x < map.Width; ++x) {
					// Even coordinates form the wall grid and the last row and column are wall;
					// the remaining cells are null, meaning not yet visited.
					if((x & 1) == 0 || x == map.Width - 1 || (y & 1) == 0 || y == map.Height - 1)
						map[x, y] = new WallCell();
					else
						map[x, y] = null;
				}
			}
		}
		bool HasUnvisited(DungeonMap map, int x, int y, int distance) {
			return IsUnvisited(map, x, y, Direction2.North, distance) || IsUnvisited(map, x, y, Direction2.East, distance) || IsUnvisited(map, x, y, Direction2.South, distance) || IsUnvisited(map, x, y, Direction2.West, distance);
		}
		/// <summary>
		/// Targets outside the map count as visited, so carving stays inside it.
		/// </summary>
		bool IsUnvisited(DungeonMap map, int x, int y, Direction2 direction, int distance) {
			int dx, dy;
			direction.GetOffset(out dx, out dy, distance);
			return map.IsValid(x + dx, y + dy) && map[x + dx, y + dy] == null;
		}

		Direction2 GetUnvisitedDirections(DungeonMap map, int x, int y, int distance) {
			Direction2 directions = 0;
			// Tests the single flags 1, 2, 4 and 8 and combines those whose target two steps away
			// is open.
			for(int d = 1; d <= 8; d <<= 1) {
				if(IsUnvisited(map, x, y, (Direction2)d, distance))
					directions |= (Direction2)d;
			}
			return directions;
		}
	}
}
