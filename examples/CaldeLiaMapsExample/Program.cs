/*
 * Builds and prints four kinds of map: a maze turned into a dungeon, a dungeon from its own
 * generator, a cave run through smoothing, shrinking and hiding steps, and a hand-filled city
 * block that is saved to a temporary file, read back and drawn one character per cell.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Maps.Cells.City;
using CaldeLia.Maps.Cells.Dungeon;
using CaldeLia.Maps.Entities;
using CaldeLia.Maps.Generators.Cave;
using CaldeLia.Maps.Generators.Dungeon;

// fixed seeds, so every run prints the same maps; doors show as 'D'
RNG rng = new XORShift64RNG(5);
DungeonMap maze = new MazeGenerator(rng).Generate(41, 21, 0.3f);
// Draws from the same rng as the maze generator, after it has, so changing either call changes
// both printed maps; the return value is not kept and maze itself is printed next.
new DungeonFromMazeGenerator(rng, (x, y, direction) => new MapEntity(), entity => true).GenerateDungeon(maze, 0.3f);
Console.WriteLine("Maze turned dungeon:\n" + maze.ToDisplay());

DungeonMap dungeon = new DungeonGenerator((x, y) => new MapEntity()).Generate(new XORShift64RNG(7), 41, 25,
	new DungeonGeneratorParameters { DungeonMaskCreator = new CircularOddsMaskCreator(0.5f) });
Console.WriteLine($"Dungeon with {dungeon.Areas.Count()} rooms:\n" + dungeon.ToDisplay());

Map<bool> cave = new CaveGenerator().GenerateCave(41, 21, 3, 4, 3, 0.45f, new XORShift64RNG(5));
cave.Smoothen();
// Shrink hands back a map, so the result has to replace cave for the hiding step and the print to
// work on it.
cave = cave.Shrink();
cave.HideInsignificantSections();
Console.WriteLine("Cave:\n" + cave.ToDisplay());

// a city block: roads along x = 4 and y = 2, pavement beside them, buildings of 1 to 3 levels elsewhere
Map<CityCell> city = new Map<CityCell>(9, 5);
// Example: (2,0) is neither road nor pavement, so it becomes a building of 1 + 2 % 3 = 3 levels
// with the flag set, since x is 2.
foreach(var c in city.Cells())
	city[c.X, c.Y] = c.X == 4 || c.Y == 2 ? new RoadCell() : c.X == 3 || c.X == 5 || c.Y == 1 || c.Y == 3 ? new PavementCell() : new BuildingCell(1 + (c.X + c.Y) % 3, c.X == 2);
string file = Path.Combine(Path.GetTempPath(), "city.map");
using(FileStream stream = File.Create(file))
	new CitySerializer().Save(city, stream);
Map<CityCell> loaded;
using(FileStream stream = File.OpenRead(file))
	loaded = new CitySerializer().Load(stream);
StringBuilder builder = new StringBuilder();
for(int y = 0; y < loaded.Height; ++y) {
	for(int x = 0; x < loaded.Width; ++x)
		builder.Append(loaded[x, y] is BuildingCell building ? (char)('0' + building.Levels) : loaded[x, y] is RoadCell ? '=' : '.');
	builder.AppendLine();
}
Console.WriteLine($"City saved to {file} ({new FileInfo(file).Length} bytes) and loaded (building levels, '=' road, '.' pavement):\n{builder}");
