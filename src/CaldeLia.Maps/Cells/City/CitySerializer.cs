using System;
using System.Collections.Generic;
using CaldeLia.Maps.Generators;

namespace CaldeLia.Maps.Cells.City {
    /// <summary>
    /// Reads and writes cells as string parameters where the first entry selects the kind.
    /// </summary>
    public class CitySerializer : MapSerializer<CityCell> {

        /// <inheritdoc />
        protected override IEnumerable<string> SerializeCell(CityCell cell) {
            // Mirrors DeserializeCell: the kind letter first, a building adds levels and door.
            switch(cell) {
                case PavementCell _:
                    return new[] { "P" };
                case RoadCell _:
                    return new[] { "R" };
                case BuildingCell building:
                    return new[] { "B", building.Levels.ToString(), building.HasDoor.ToString() };
                default:
                    throw new NotImplementedException();
            }
        }

        /// <inheritdoc />
        protected override CityCell DeserializeCell(string[] parameters) {
            // "B" needs two more parameters: levels as an integer and a door flag matched
            // case-insensitively against "true".
            switch(parameters[0]) {
                case "P":
                    return new PavementCell();
                case "R":
                    return new RoadCell();
                case "B":
                    // int.Parse throws on a non-numeric levels value; any door text other than
                    // "true" means no door.
                    return new BuildingCell(int.Parse(parameters[1]), parameters[2].ToLower() == "true");
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
