/*
 * Base for city cells. Cells of the same Type compare equal and hash alike, so equal cells group
 * together in hash-based collections.
 */
namespace CaldeLia.Maps.Cells.City {

    /// <summary>
    /// cell in a city
    /// </summary>
    public abstract class CityCell {

        /// <summary>
        /// the type of cell
        /// </summary>
        public abstract CityCellType Type { get; }

        /// <inheritdoc />
        public override int GetHashCode() {
            return Type.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj))
                return false;
            if(ReferenceEquals(this, obj))
                return true;
            // The runtime types must be identical, so a subclass never equals a different
            // subclass, even with the same Type.
            if(obj.GetType() != this.GetType())
                return false;
            return Equals((CityCell) obj);
        }

        /// <summary>
        /// Subclasses may override this to compare more fields. The checks above guarantee that
        /// cell is non-null and of this exact runtime type.
        /// </summary>
        protected virtual bool Equals(CityCell cell) {
            return Type == cell.Type;
        }
    }
}
