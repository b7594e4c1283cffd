/*
 * Builds the blood decal creator from 16 splatter materials and a sprite sheet. The creator's mesh
 * filter reads from the cave, so the cave is looked up before Initialize runs.
 */
using CaldeLia.Core.Random;
using CaldeLia.Effects.Decals;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DecalLogic : MonoBehaviour {

    DecalCreator bloodcreator;
    Func<Decal, IEnumerable<MeshRenderer>> filter;
    Cave cave;
    Material[] bloodstains;

    public void Start() {
        cave = GameObject.Find("/game/cave").GetComponent<Cave>();
        // ToArray loads each material once here, instead of reloading them every time the sequence
        // is enumerated.
        bloodstains = LoadBloodStains().ToArray();
        Initialize();
    }

    public DecalCreator Blood { get { return bloodcreator; } }

    void Initialize() {
        bloodcreator = new DecalCreator(bloodstains, Resources.Load<Sprite>("effects/blood/splatter_sheet"), DecalFilter, RNG.XORShift64);
    }

    IEnumerable<MeshRenderer> DecalFilter(Decal decal) {
        return cave.GetMeshes(decal);
    }

    IEnumerable<Material> LoadBloodStains () {
        for(int i = 0; i < 16; ++i)
            yield return Resources.Load<Material>("effects/blood/splatter_" + i);
    }

}
