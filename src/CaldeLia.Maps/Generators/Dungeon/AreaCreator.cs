/*
 * Partitions a dungeon map's floor cells that have no area yet into areas. Each area starts as a
 * straight run of floor cells going right or down from a seed cell, and each run is added to the
 * map as soon as it is found. A second pass tries to merge each single-cell area into the first
 * neighbouring area found, checking west, east, y-1 and y+1 in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Math;
using CaldeLia.Maps.Cells;
using CaldeLia.Maps.Cells.Dungeon;

namespace CaldeLia.Maps.Generators.Dungeon {

    /// <summary>
    /// creates cell areas
    /// </summary>
    public class AreaCreator {

        /// <summary>
        /// creates areas for each consecutive block of cells of a certain kind
        /// </summary>
        public void CreateFloorAreas(DungeonMap map) {
            // Only floor cells that are not yet in an area become candidates, so cells assigned
            // earlier keep their areas.
            HashSet<Vector2i> cells=new HashSet<Vector2i>();
            for(int y=0;y<map.Height;++y)
                for(int x=0;x<map.Width;++x)
                    if(map[x,y].Type==DungeonCellType.Floor && map.GetArea(x,y)==null)
                        cells.Add(new Vector2i(x,y));

            while(cells.Count>0) {
                // HashSet order is unspecified, so the seed is arbitrary and a run only grows
                // right or down from it. With floor at x=2..4 on one row, seed (3,y) gives the run
                // (3,y),(4,y), and (2,y) later becomes a one-cell area.
                Vector2i pos = cells.First();

                CellArea area = new CellArea(null);
                area.AddCell(pos);
                if(cells.Contains(new Vector2i(pos.X + 1, pos.Y)))
                    GetFloorArea(cells,area,pos.X,pos.Y,1,0);
                else if(cells.Contains(new Vector2i(pos.X,pos.Y+1)))
                        GetFloorArea(cells,area,pos.X,pos.Y,0,1);

                map.AddArea(area);
                foreach(Vector2i cell in area.Cells)
                    cells.Remove(cell);
            }

            foreach (CellArea area in map.Areas.Where(a => a.Size == 1).ToArray()) {
                if(area.Size==1) {
                    Vector2i cell = area.Cells.Single();

                    if(CheckAreaMerge(map, area, cell.X-1, cell.Y))
                        continue;

                    if(CheckAreaMerge(map, area, cell.X + 1, cell.Y))
                        continue;

                    if(CheckAreaMerge(map, area, cell.X, cell.Y - 1))
                        continue;

                    if(CheckAreaMerge(map, area, cell.X, cell.Y + 1))
                        continue;
                }
            }
        }

        private bool CheckAreaMerge(DungeonMap map, CellArea area, int x, int y) {
            CellArea other = map.GetArea(x,y);
            if(other==null)
                return false;

            map.MergeArea(area,other);
            return true;
        }

        private void GetFloorArea(HashSet<Vector2i> cells,CellArea area, int startx, int starty, int dx, int dy) {
            while(true) {
                startx += dx;
                starty += dy;
                Vector2i nextcell = new Vector2i(startx,starty);

                if(!cells.Contains(nextcell))
                    break;

                area.AddCell(nextcell);
            }
        }
    }
}
