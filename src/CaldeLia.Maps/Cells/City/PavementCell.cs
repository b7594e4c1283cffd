/*
 * A pavement city cell. All pavement cells compare equal.
 */
namespace CaldeLia.Maps.Cells.City {
    public class PavementCell : CityCell {
        /// <inheritdoc />
        public override CityCellType Type => CityCellType.Pavement;
    }
}
