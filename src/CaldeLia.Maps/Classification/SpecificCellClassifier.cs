namespace CaldeLia.Maps.Classification {
    /// <summary>
    /// Compares neighbours with one fixed cell instead of the classified cell, so it finds where
    /// that cell kind lies around any location.
    /// </summary>
    public class SpecificCellClassifier<T> : DirectNeighbourClassifier<T> {
        private readonly T cell;

        /// <summary>
        /// creates a new instance of the <see cref="SpecificCellClassifier{T}"/> class
        /// </summary>
        public SpecificCellClassifier(T cell, int distance = 1) : base(distance) {
            this.cell = cell;
        }

        /// <inheritdoc />
        protected override T GetBase(Map<T> map, int x, int y) {
            // Ignores the map and location and always returns the cell given to the constructor.
            return cell;
        }
    }
}
