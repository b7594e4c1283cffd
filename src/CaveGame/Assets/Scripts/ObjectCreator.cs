using System.Linq;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Maps.Entities;
using CaldeLia.Math;

namespace Assets.Scripts {
    /// <summary>
    /// places the hero and the objects of a level on free open cells
    /// </summary>
    public class ObjectCreator {

        public void CreateHero(Map<CaveCell> map, RNG rng) {
            Place(map, new HeroObject(), rng);
        }

        /// <summary>
        /// one exit, 2 + level coins and 1 + level / 2 food
        /// </summary>
        public void CreateObjects(Map<CaveCell> map, int level, RNG rng) {
            Place(map, new ExitObject(), rng);
            for (int i = 0; i < 2 + level; ++i)
                Place(map, new CoinObject(), rng);
            for (int i = 0; i < 1 + level / 2; ++i)
                Place(map, new FoodObject(), rng);
        }

        void Place(Map<CaveCell> map, MapEntity entity, RNG rng) {
            Vector2i cell = map.Cells().Where(c => !map[c.X, c.Y].IsWall && map[c.X, c.Y].MapEntity == null).RandomItem(rng);
            if (cell != null)
                map[cell.X, cell.Y].MapEntity = entity;
        }
    }
}
