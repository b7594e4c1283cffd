/*
 * Builds a dungeon as a tree of small rooms. It starts from a cell in the middle half of the map
 * and flood-fills each room outward from a continuation cell, walling the cells where the fill
 * stops. New walls with empty space on exactly one side become weighted candidates for the next
 * room, whose doorway is cut into that wall. When no candidate remains, some room pairs get extra
 * doors and exitless rooms are walled over until the budget from RoomFillRate is met. Tiny dead
 * rooms are then removed repeatedly, and leftover empty cells become wall; the map and the rooms'
 * exit counts carry over from phase to phase, so the order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Logs;
using CaldeLia.Core.Random;
using CaldeLia.Maps.Cells;
using CaldeLia.Maps.Cells.Dungeon;
using CaldeLia.Maps.Classification;
using CaldeLia.Maps.Classification.Dungeon;
using CaldeLia.Maps.Entities;
using CaldeLia.Maps.Operations;
using CaldeLia.Math;
using CaldeLia.Math.Helpers;

namespace CaldeLia.Maps.Generators.Dungeon {

	/// <summary>
	/// map generator for creating dungeons
	/// </summary>
	public class DungeonGenerator {
		/// <summary>
		/// Called with a doorway's coordinates; the returned entity is put on the floor cell of
		/// every doorway, both tree doors and breakthroughs.
		/// </summary>
		readonly Func<int, int, MapEntity> doorcreator;

		/// <summary>
		/// Classifiers report matching neighbours as Direction2 flags; this one marks walls and is
		/// used to patch corners and to check doorways.
		/// </summary>
		readonly CellClassifier<DungeonCell> wallclassifier = new CellClassifier<DungeonCell>(cell => cell is WallCell);
		/// <summary>
		/// Marks empty neighbours, so that a new wall with empty space on one side can become a
		/// doorway.
		/// </summary>
		readonly CellClassifier<DungeonCell> nullclassifier = new CellClassifier<DungeonCell>(cell => cell == null);
		/// <summary>
		/// Treats floor and empty cells alike as open, for checking that a doorway has passage on
		/// two opposite sides.
		/// </summary>
		readonly CellClassifier<DungeonCell> nowallclassifier = new CellClassifier<DungeonCell>(cell => !(cell is WallCell));

		readonly FloodAnalyser<DungeonCell> floodfiller = new FloodAnalyser<DungeonCell>();

		const Direction2 northsouth = Direction2.South | Direction2.North;
		const Direction2 eastwest = Direction2.East | Direction2.West;

		/// <summary>
		/// Creates an instance of the <see cref="DungeonGenerator"/> class.
		/// </summary>
		/// <param name="doorcreator"></param>
		public DungeonGenerator(Func<int, int, MapEntity> doorcreator) {
			this.doorcreator = doorcreator;
		}

		/// <summary>
		/// Yields the middle half of the map row by row; for width 40 that is x 10 through 29,
		/// since the bound 40 - 10 = 30 is excluded.
		/// </summary>
		IEnumerable<Vector2i> GetLocations(int width, int height) {
			for(int y = height >> 2; y < height - (height >> 2); ++y)
				for(int x = width >> 2; x < width - (width >> 2); ++x) {
					yield return new Vector2i(x, y);
				}
		}

		Vector2i GetStartLocation(int width, int height, RNG rng, IDungeonMaskCreator mask) {
			// Each middle location is weighted by the mask's odds.
			return Randomizer.RandomItem(GetLocations(width, height), v => mask.CreateOdds(v.X,v.Y,width,height), rng);
		}

		Vector2i GetStartLocation(int width, int height, RNG rng) {
			// Without a mask the start is uniform over the middle half, e.g. 10 + NextInt(20) for
			// width 40; the clamp keeps it off the border frame.
			int x = MathCore.Clamp((width >> 2) + rng.NextInt(width >> 1), 1, width - 2);
			int y = MathCore.Clamp((height >> 2) + rng.NextInt(height >> 1), 1, height - 2);
			return new Vector2i(x, y);
		}

		/// <summary>
		/// generates a random dungeon
		/// </summary>
		/// <param name="rng"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public DungeonMap Generate(RNG rng, int width, int height, DungeonGeneratorParameters parameters=null) {
			if(parameters == null)
				parameters = new DungeonGeneratorParameters();
			DungeonMap map = new DungeonMap(width, height);

			// Only the outer frame is walled; all other cells stay null, which the fill and the
			// classifiers treat as unused space.
			for(int y = 0; y < height; ++y) {
				for(int x = 0; x < width; ++x) {
					if(x == 0 || y == 0 || x == width - 1 || y == height - 1) {
						map[x, y] = new WallCell();
					}
				}
			}

			ContinuationCell origin = new ContinuationCell {Location = parameters.DungeonMaskCreator == null ? GetStartLocation(width, height, rng) : GetStartLocation(width, height, rng,parameters.DungeonMaskCreator), Room = null};
			HashSet<ContinuationCell> continuationlocations = new HashSet<ContinuationCell>();

			HashSet<Vector2i> wallcells = new HashSet<Vector2i>();
			Logger.Debug(this, "Carving castle floor...");
			ContinuationCell continuationcell;
			// One room per pass; the loop ends when no candidate is left and origin becomes null.
			while((continuationcell = origin) != null) {
				// Width is 2 to 5 and the height limit is a draw below 16 divided by the width, at
				// least 2, so wider rooms tend to be shallower.
				int roomwidth = 2 + rng.NextInt(4);
				int roomheight = System.Math.Max(2, rng.NextInt(16 / roomwidth));
				// The code is the parent's code plus the parent's current exit count, so siblings
				// get distinct codes; the first room's code is empty.
				CellArea room = new CellArea((continuationcell.Room != null ? continuationcell.Room.Code.Concat(new[] { (byte)continuationcell.Room.ExitCount }) : new byte[] { }).ToArray());
				wallcells.Clear();
				// delta points from the doorway into the new room and is zero for the first room.
				Vector2i delta = continuationcell.Door != null ? continuationcell.Location - continuationcell.Door : Vector2i.Zero;
				floodfiller.Fill(map, continuationcell.Location.X, continuationcell.Location.Y,
					(x, y) => {
						// The start cell is never a boundary, so the fill always begins there.
						if(x == continuationcell.Location.X && y == continuationcell.Location.Y) return false;
						if(map[x, y] is WallCell) return true;
						// Along delta's axis the distance is signed, so the room grows only away
						// from the door, up to roomwidth deep; across it the doubled distance
						// centres the room on the door line. Example: delta (1,0), roomwidth 3,
						// roomheight 4 gives x offsets 0 to 3 and y offsets -2 to 2, a 4 by 5
						// room.
						int dx = delta.X != 0 ? (x - continuationcell.Location.X) * delta.X : System.Math.Abs(x - continuationcell.Location.X) << 1;
						int dy = delta.Y != 0 ? (y - continuationcell.Location.Y) * delta.Y : System.Math.Abs(y - continuationcell.Location.Y) << 1;
						return dx < 0 || dx > roomwidth || dy < 0 || dy > roomheight;
					},
					(x, y) => {
						room.AddCell(x, y);
						map[x, y] = new FloorCell();
					},
					(x, y) => {
						// Every cell that stops the fill becomes wall and is remembered as a
						// possible doorway.
						wallcells.Add(new Vector2i(x, y));
						map[x,y] = new WallCell();
					});

				// When a wall has the NorthWest or NorthEast flag but not North, the empty cell at
				// Y+1 is walled unless Y-1 is floor; the South tests mirror this with Y-1 and Y+1.
				foreach(Vector2i wall in wallcells) {
					Direction2 direction = wallclassifier.Classify(map, wall.X, wall.Y, true);
					if((direction & Direction2.NorthWest) == Direction2.NorthWest && (direction & Direction2.North) == 0 && map[wall.X,wall.Y+1] == null && !(map[wall.X,wall.Y-1] is FloorCell)) 
						map[wall.X,wall.Y+1] = new WallCell();
					if((direction & Direction2.NorthEast) == Direction2.NorthEast && (direction & Direction2.North) == 0 && map[wall.X, wall.Y + 1] == null && !(map[wall.X, wall.Y - 1] is FloorCell))
						map[wall.X, wall.Y + 1] = new WallCell();
					if((direction & Direction2.SouthWest) == Direction2.SouthWest && (direction & Direction2.South) == 0 && map[wall.X, wall.Y - 1] == null && !(map[wall.X, wall.Y + 1] is FloorCell))
						map[wall.X, wall.Y - 1] = new WallCell();
					if((direction & Direction2.SouthEast) == Direction2.SouthEast && (direction & Direction2.South) == 0 && map[wall.X, wall.Y - 1] == null && !(map[wall.X, wall.Y + 1] is FloorCell))
						map[wall.X, wall.Y - 1] = new WallCell();
				}
				// One draw per room prunes old candidates: a candidate survives only while it is
				// still valid and the draw is below its Probability, so low-odds candidates tend
				// to disappear.
				float dice = rng.NextFloat();
				continuationlocations.RemoveWhere(c=>!IsValid(map,c) || dice >= c.Probability);
				foreach(Vector2i walllocation in wallcells) {
					// A wall that is already some candidate's location is not turned into a
					// doorway.
					if(continuationlocations.Any(c => c.Location == walllocation)) continue;

					// Only straight neighbours are tested; exactly one empty side gives a
					// candidate one step past the wall on that side.
					Direction2 direction = nullclassifier.Classify(map, walllocation.X, walllocation.Y, false);
					if(direction == 0) // not surrounded by free walls
						continue;

					ContinuationCell cell = new ContinuationCell() {Room = room, Door = walllocation};

					switch(direction) {
						case Direction2.North:
							cell.Location = new Vector2i(walllocation.X, walllocation.Y + 1);
							break;
						case Direction2.South:
							cell.Location = new Vector2i(walllocation.X, walllocation.Y - 1);
							break;
						case Direction2.West:
							cell.Location = new Vector2i(walllocation.X - 1, walllocation.Y);
							break;
						case Direction2.East:
							cell.Location = new Vector2i(walllocation.X + 1, walllocation.Y);
							break;
						// When free space lies on more than one side, there is no single location
						// and the wall is no candidate.
						case northsouth:
						case eastwest:
						default:
							continue;
					}
					// Without a mask every candidate has odds 1.
					cell.Probability = parameters.DungeonMaskCreator?.CreateOdds(cell.Location.X, cell.Location.Y, map.Width, map.Height) ?? 1;
					continuationlocations.Add(cell);
				}

				if(!room.Cells.Any())
					throw new DungeonGeneratorException(map, "Invalid room");

				// Only child rooms get a door; the parent's exit count rises and the door cell
				// joins the child room.
				if(continuationcell.Room != null) {
					++continuationcell.Room.ExitCount;
					FloorCell door = new FloorCell();
					door.AddObject(doorcreator(continuationcell.Door.X, continuationcell.Door.Y));
					map[continuationcell.Door.X, continuationcell.Door.Y] = door;
					room.AddCell(continuationcell.Door);
				}
				map.AddArea(room);

				// The next room is drawn with weight Probability.
				origin = continuationlocations.Count == 0 ? null : continuationlocations.RandomItem(c => c.Probability, rng);
			}

			// How many cells may be walled over; for 50 by 40 with the default 0.92 this is 49 *
			// 39 * 0.08, about 152.
			int emptyfloor = (int)((width - 1) * (height - 1) * (1 - parameters.RoomFillRate));

			// create breakthrough tiles
			Logger.Debug(this, "Breaking through room borders...");
			int destroyed = 0;

			// Joined pairs; the test below looks up the reversed pair, so an area skips any area
			// that already broke through to it.
			HashSet<Tuple<CellArea, CellArea>> analysedcombinations = new HashSet<Tuple<CellArea, CellArea>>();
			Dictionary<Vector2i, Direction2> passable = new Dictionary<Vector2i, Direction2>();
			foreach(CellArea area in map.Areas) {
				passable.Clear();
				foreach (Vector2i cell in area.Cells) {
					// Looks two cells away, across the wall between rooms. A cell qualifies when
					// another room lies there, GetDistance to it is at least 5 and the pair is not
					// yet joined; a cell keeps only its last qualifying direction.
					foreach (Tuple<Direction2, Vector2i> celldirection in cell.GetSurroundingsWithDirection(2)) {
						CellArea otherarea = map.GetArea(celldirection.Item2.X, celldirection.Item2.Y);
						if (otherarea == null || otherarea == area || area.GetDistance(otherarea) < 5 || analysedcombinations.Contains(new Tuple<CellArea, CellArea>(otherarea, area)))
							continue;

						passable[cell] = celldirection.Item1;
					}
				}
				// At most one breakthrough per direction per area, each with chance
				// BreakThroughRate.
				foreach (var group in passable.GroupBy(c=>c.Value)) {
					if(rng.NextFloat() > parameters.BreakThroughRate)
						continue;
					var r = group.RandomItem(rng);
					int x, y;
					// The door goes one step from the chosen cell and joins this area; the room
					// two steps away also gains an exit.
					r.Value.GetOffset(out x, out y);
					x += r.Key.X;
					y += r.Key.Y;
					FloorCell door = new FloorCell();
					door.AddObject(doorcreator(x, y));
					map[x, y] = door;
					area.AddCell(x, y);
					++area.ExitCount;
					r.Value.GetOffset(out x, out y, 2);
					CellArea otherarea = map.GetArea(r.Key.X + x, r.Key.Y + y);
					++otherarea.ExitCount;
					analysedcombinations.Add(new Tuple<CellArea, CellArea>(area, otherarea));
				}
			}
			HashSet<CellArea> standingRooms = new HashSet<CellArea>(map.Areas.Where(a => a.ExitCount == 0));
			while(destroyed < emptyfloor && standingRooms.Count > 0) { // destroy rooms without exits
				// Weight 1/size² favours small rooms: a 4-cell room is four times as likely as an
				// 8-cell one. The budget is checked only between rooms, so the last removal can
				// overshoot it.
				var room = standingRooms.RandomItem(a=>1d/(a.Size*a.Size), rng);
				foreach(Vector2i cell in room.Cells) {
					map[cell.X, cell.Y] = new WallCell();
					++destroyed;
				}
				map.RemoveArea(room);
				standingRooms.Remove(room);
			}

			int lost = -1;
			// Repeats until a pass removes nothing. Removing a room that holds door objects lowers
			// the exit count of the rooms those doors lead to.
			while(lost != 0) {
				lost = 0;
				// ToArray takes a snapshot because RemoveArea changes map.Areas during the loop.
				foreach(CellArea invalidroom in map.Areas.Where(a => a.ExitCount == 0 && a.Cells.Count() <= 5).ToArray()) {
					foreach(Vector2i cell in invalidroom.Cells) {
						// A cell holding objects is treated as a door; each distinct neighbouring
						// room loses an exit, which can bring it to zero for the next pass.
						if(map[cell.X, cell.Y].Objects.Any())
							foreach(CellArea neighbour in cell.GetSurroundingsWithDirection(1).Select(n => map.GetArea(n.Item2.X, n.Item2.Y)).Where(a => a != null && a != invalidroom).Distinct())
								--neighbour.ExitCount;
						map[cell.X, cell.Y] = new WallCell();
						++destroyed;
					}
					map.RemoveArea(invalidroom);
					++lost;
				}
			}
			Logger.Info(this, $"{destroyed} cells were destroyed.");

			// Interior cells no room claimed become wall, so the returned map has no null cells.
			for(int y = 1;y<height-1;++y)
				for(int x=1;x<width-1;++x) {
					if(map[x,y] == null)
						map[x, y]=new WallCell();
					
				}
			return map;
		}

		/// <summary>
		/// A doorway needs walls on two opposite sides and open cells on two opposite sides; a side
		/// can't be both, so the pairs lie on different axes.
		/// </summary>
		bool ValidDoor(DungeonMap map, ContinuationCell cell) {
			Direction2 direction = wallclassifier.Classify(map, cell.Door.X, cell.Door.Y, true);
			if((direction & northsouth) != northsouth && (direction & eastwest) != eastwest) 
				return false;
					// door must have walls to both directions

			direction = nowallclassifier.Classify(map, cell.Door.X, cell.Door.Y, true);
            return (direction & northsouth) == northsouth || (direction & eastwest) == eastwest;
        }

		/// <summary>
		/// A candidate stays usable only while its location is still empty and its doorway still
		/// fits between walls.
		/// </summary>
		bool IsValid(DungeonMap map, ContinuationCell cell) {
			if(map[cell.Location.X, cell.Location.Y] != null)
				return false;

			if(!ValidDoor(map, cell)) 
				return false;

			return true;
		}
	}
}
