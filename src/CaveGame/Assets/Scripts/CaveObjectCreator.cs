/*
 * Walks the map row by row and, for each cell whose entity type has a prefab name, loads that
 * prefab from Resources, instantiates it as a child of the cave and places it at (x, y, 0); coin
 * instances also get a random spin axis.
 */
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Maps.Entities;
using CaldeLia.Math;
using UnityEngine;

namespace Assets.Scripts {
    /// <summary>
    /// instantiates the prefab of every entity of the map at its cell, below the cave object
    /// </summary>
    public class CaveObjectCreator {

        public void CreateObjects(GameObject cave, Map<CaveCell> map, RNG rng) {
            foreach (Vector2i cell in map.Cells()) {
                string prefab = PrefabName(map[cell.X, cell.Y].MapEntity);
                if (prefab == null)
                    continue;
                GameObject instance = Object.Instantiate(Resources.Load<GameObject>(prefab));
                instance.transform.parent = cave.transform;
                instance.transform.position = new Vector3(cell.X, cell.Y, 0f);
                // Only coins draw from rng, three floats each.
                CoinBehavior coin = instance.GetComponent<CoinBehavior>();
                if (coin != null)
                    coin.axis = new Vector3(rng.NextFloat(), rng.NextFloat(), rng.NextFloat());
            }
        }

        /// <summary>
        /// A null entity and any other type give null, which CreateObjects skips.
        /// </summary>
        static string PrefabName(MapEntity entity) {
            if (entity is HeroObject) return "hero";
            if (entity is CoinObject) return "coin";
            if (entity is FoodObject) return "food";
            if (entity is ExitObject) return "exit";
            return null;
        }
    }
}
