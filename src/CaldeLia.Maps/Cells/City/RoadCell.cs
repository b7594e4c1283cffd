/*
 * A road city cell. All road cells compare equal to each other.
 */
namespace CaldeLia.Maps.Cells.City {
    public class RoadCell : CityCell {
        /// <inheritdoc />
        public override CityCellType Type => CityCellType.Road;
    }
}
