using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Random;
using CaldeLia.Maps.Cells;

namespace CaldeLia.Maps.Generators.Type {

    /// <summary>
    /// generates room types of areas
    /// </summary>
    public class RoomTypeGenerator {
        /// <summary>
        /// Filters are evaluated in insertion order for every area, so each one sees the same area
        /// once per generation.
        /// </summary>
        private readonly List<Func<CellArea, RoomTypeChance>> typefilter = new List<Func<CellArea, RoomTypeChance>>();

        /// <summary>
        /// adds a type generator
        /// </summary>
        /// <param name="filter">function that creates a type odd depending on an areas properties</param>
        public void Add(Func<CellArea, RoomTypeChance> filter) {
            typefilter.Add(filter);
        }

        /// <summary>
        /// applies the type generator to a set of areas
        /// </summary>
        /// <param name="areas">areas to get types for</param>
        /// <param name="rng">the rolling dice</param>
        /// <returns>enumerable of areas with its type</returns>
        public IEnumerable<Tuple<CellArea, int>> GenerateRoomTypes(IEnumerable<CellArea> areas, RNG rng) {
            foreach(CellArea area in areas) {
                // Filters returning null are dropped before the weighted pick; if nothing remains
                // or no roll succeeds, the area is skipped and gets no entry.
                RoomTypeChance type = Randomizer.RandomItem(typefilter.Select(f => f(area)).Where(t => t != null), t => t.Chance, rng);
                if(type == null)
                    continue;
                yield return new Tuple<CellArea, int>(area, type.Type);
            }
        }
    }
}
