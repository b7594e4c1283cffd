using System;
using CaldeLia.Math;

namespace CaldeLia.Maps.Generators.Dungeon {
    
    /// <summary>
    /// applies a circular mask to the dungeon map
    /// </summary>
    public class CircularOddsMaskCreator : IDungeonMaskCreator {
        private readonly float factor;

        /// <summary>
        /// creates the odds mask creator
        /// </summary>
        /// <param name="factor"></param>
        public CircularOddsMaskCreator(float factor) {
            this.factor = factor;
        }

        /// <summary>
        /// creates a round mask around the center of the dungeon map
        /// </summary>
        /// <param name="x">x position of cell on the dungeon map</param>
        /// <param name="y">y position of cell on the dungeon map</param>
        /// <param name="width">width of the dungeon map</param>
        /// <param name="height">height of the dungeon map</param>
        /// <returns>cell generation odds for the cell at (x|y)</returns>
        public float CreateOdds(int x, int y, int width, int height) {
            // The centre is found by integer halving, e.g. width 9 gives cx 4, so cx is 0 when
            // width is below 2.
            int cx = width >> 1;
            int cy = height >> 1;

            // Distance from the centre normalised to 0..1 per axis; cells on the border give about
            // 1.
            float cxc = System.Math.Abs(x - cx)/(float)cx;
            float cyc = System.Math.Abs(y - cy)/(float)cy;

            // Inside factor the odds are 1, then they fall off linearly to 0 at the edge; e.g.
            // factor 0.5 and distance 0.75 give 0.5, squared to 0.25.
            float xodds = cxc < factor ? 1f : 1-(cxc-factor)/(1-factor);
            float yodds = cyc < factor ? 1f : 1-(cyc-factor)/(1-factor);

            xodds *= xodds;
            yodds *= yodds;

            // The axes multiply, so corners fade faster than edge midpoints.
            return xodds*yodds;
        }
    }
}
