using System;
using System.Collections.Generic;
using CaldeLia.Core.Random;
using UnityEngine;

namespace CaldeLia.Effects.Decals {

    /// <summary>
    /// creates decals from a set of materials on the meshes a filter gives
    /// </summary>
    public class DecalCreator {

        /// <summary>
        /// creates the decal creator
        /// </summary>
        /// <param name="materials">materials of the decals</param>
        /// <param name="sheet">sprite sheet of the decals</param>
        /// <param name="filter">meshes a decal may be placed on</param>
        /// <param name="rng">random number generator</param>
        public DecalCreator(Material[] materials, Sprite sheet, Func<Decal, IEnumerable<MeshRenderer>> filter, RNG rng) {
            Materials = materials;
            Sheet = sheet;
            Filter = filter;
            Rng = rng;
        }

        /// <summary>
        /// materials of the decals
        /// </summary>
        public Material[] Materials { get; }

        /// <summary>
        /// sprite sheet of the decals
        /// </summary>
        public Sprite Sheet { get; }

        /// <summary>
        /// meshes a decal may be placed on
        /// </summary>
        public Func<Decal, IEnumerable<MeshRenderer>> Filter { get; }

        /// <summary>
        /// random number generator
        /// </summary>
        public RNG Rng { get; }
    }
}
