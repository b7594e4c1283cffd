/*
 * Measures how far apart two areas are, treating their codes as paths that share a common prefix.
 */
namespace CaldeLia.Maps.Cells {
    public static class CellAreaExtensions {

        public static int GetDistance(this CellArea lhs, CellArea rhs) {
            int divergence = 0;
            // This loop stops at the first byte that differs or at the end of the shorter code.
            // For example, {1,2,3} and {1,2,5,6} stop at 2.
            for(; divergence < lhs.Code.Length && divergence < rhs.Code.Length && lhs.Code[divergence] == rhs.Code[divergence]; divergence++) {
            }

            // (3-2)+(4-2)=3. Both areas need a non-null Code.
            return (lhs.Code.Length - divergence) + (rhs.Code.Length - divergence);
        }

    }
}
