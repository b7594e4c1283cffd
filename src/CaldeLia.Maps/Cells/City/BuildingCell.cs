/*
 * A building city cell that carries its number of levels and whether it has a door.
 */
namespace CaldeLia.Maps.Cells.City {
    public class BuildingCell : CityCell {
        public BuildingCell(int levels, bool hasdoor= false) {
            Levels = levels;
            HasDoor = hasdoor;
        }

        /// <summary>
        /// Levels and HasDoor take no part in equality, which CityCell bases on Type alone.
        /// </summary>
        public int Levels { get; }
        public bool HasDoor { get; }

        /// <inheritdoc />
        public override CityCellType Type => CityCellType.Building;
    }
}
