/*
 * Round-trips a small city map through CitySerializer. The text holds "width,height", then one
 * line per cell with a letter code and, for buildings, levels and door. It must load back to equal
 * cells, and an unknown code must throw.
 */
using System;
using System.IO;
using System.Text;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.City;
using Xunit;

public class CityTests {
	[Fact]
	public void CitySerializer_SavesAndLoadsBack() {
		Map<CityCell> map = new Map<CityCell>(3, 2);
		map[0, 0] = new PavementCell();
		map[1, 0] = new RoadCell();
		map[2, 0] = new BuildingCell(3, true);
		map[0, 1] = new BuildingCell(1);
		map[1, 1] = new RoadCell();
		map[2, 1] = new PavementCell();
		MemoryStream stream = new MemoryStream();
		new CitySerializer().Save(map, stream);
		// cells go row by row with x fastest; carriage returns are stripped so the check holds for
		// either newline style
		Assert.Equal("3,2\nP\nR\nB,3,True\nB,1,False\nR\nP\n", Encoding.UTF8.GetString(stream.ToArray()).Replace("\r", ""));
		// Save leaves the stream at its end, so it is rewound before loading
		stream.Position = 0;
		Map<CityCell> loaded = new CitySerializer().Load(stream);
		Assert.All(map.Cells(), c => Assert.Equal(map[c.X, c.Y], loaded[c.X, c.Y]));
		BuildingCell building = (BuildingCell)loaded[2, 0], other = (BuildingCell)loaded[0, 1];
		Assert.True(building.Levels == 3 && building.HasDoor && other.Levels == 1 && !other.HasDoor);
		Assert.Throws<NotImplementedException>(() => new CitySerializer().Load(new MemoryStream(Encoding.UTF8.GetBytes("1,1\nX\n"))));
	}
}
