/*
 * Checks which neighbour directions each classifier sets around a cell of a fixed 3x3 city, with
 * north as +y and south as -y.
 */
using System;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.City;
using CaldeLia.Maps.Classification;
using CaldeLia.Math;
using Xunit;
using static CaldeLia.Math.Direction2;

public class ClassifierTests {
	/// <summary>
	/// y = 0: P B R, y = 1: R R P, y = 2: B R B
	/// </summary>
	static Map<CityCell> City() {
		Map<CityCell> map = new Map<CityCell>(3, 3);
		string rows = "PBRRRPBRB";
		for(int i = 0; i < rows.Length; ++i)
			map[i % 3, i / 3] = rows[i] == 'P' ? new PavementCell() : rows[i] == 'R' ? new RoadCell() : new BuildingCell(1);
		return map;
	}

	[Fact]
	public void Classifiers_SetTheMatchingDirections() {
		Map<CityCell> map = City();
		// roads at (1,2), (0,1) and (2,0) give North, West and SouthEast; Center is added by
		// default and dropped by passing false
		Assert.Equal(North | West | SouthEast | Center, new DirectNeighbourClassifier<CityCell>().Classify(map, 1, 1));
		Assert.Equal(North | West, new DirectNeighbourClassifier<CityCell>().Classify(map, 1, 1, false));
		// buildings at (1,0), (2,2) and (0,2); the levels given to the sample building do not
		// matter here
		Assert.Equal(South | NorthEast | NorthWest, new SpecificCellClassifier<CityCell>(new BuildingCell(5)).Classify(map, 1, 1));
		Assert.Equal(East, new CustomClassifier<CityCell>((a, b) => a.Type != b.Type, d => d == East ? new Vector2i(1, 0) : null, (m, x, y) => m[x, y]).Classify(map, 1, 1));
		// (3,1) lies outside the map and yields None
		Assert.Equal(None, new DirectNeighbourClassifier<CityCell>().Classify(map, 3, 1));
	}

	[Fact]
	public void CellClassifier_TestsNeighboursAtDistanceAndNeverTheCenter() {
		Map<CityCell> map = City();
		// pavement at (2,1) and (0,0); from (2,1) its own pavement is not counted
		Assert.Equal(East | SouthWest, new CellClassifier<CityCell>(c => c is PavementCell).Classify(map, 1, 1));
		Assert.Equal(None, new CellClassifier<CityCell>(c => c is PavementCell).Classify(map, 2, 1));
		// at distance 2 from (0,0), buildings at (0,2) and (2,2) match
		Assert.Equal(North | NorthEast, new CellClassifier<CityCell>(c => c is BuildingCell, 2).Classify(map, 0, 0));
		Assert.Equal(Middle, new CellClassifier<CityCell>(c => true).Classify(map, 1, 1));
	}
}
