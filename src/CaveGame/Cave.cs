/*
 * Builds a cave level and its scene objects. A boolean layout is generated, smoothed, shrunk and
 * pruned, then converted into a map of cave cells. Entities are placed on that map, and the walls
 * and placed objects are then instantiated under this object. Create scales the map with the level
 * and places a hero; CreateDemo uses a fixed size and places no hero. The resulting map is exposed
 * through Map, and GetMeshes supplies wall renderers for decals.
 */
using CaldeLia.Core.Random;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Maps.Generators.Cave;
using UnityEngine;
using CaldeLia.Maps;
using System.Collections.Generic;
using CaldeLia.Effects.Decals;
using Assets;
using Assets.Scripts;
using System;

public class Cave : MonoBehaviour {

    Map<CaveCell> cave;
    GameObject meshparent;

    public Material wallmaterial;
    public Material dirtmaterial;

    public Map<CaveCell> Map { get { return cave; } }

    /// <summary>
    /// Yields every renderer under the mesh parent except those on objects named "near", so decals
    /// are only projected onto the remaining cave meshes.
    /// </summary>
    public IEnumerable<MeshRenderer> GetMeshes(Decal decal) {
        foreach(MeshRenderer meshrenderer in meshparent.GetComponentsInChildren<MeshRenderer>()) {
            if (meshrenderer.gameObject.name == "near")
                continue;
            yield return meshrenderer;
        }
    }

    public void CreateDemo() {
        // Unity's Destroy is deferred to the end of the frame, so the old level's objects still
        // exist while the new ones are built in this call.
        foreach (Transform child in transform)
            Destroy(child.gameObject);

        meshparent = new GameObject("meshes");
        meshparent.transform.parent = transform;

        CaveGenerator generator = new CaveGenerator();
        Map<bool> cave = generator.GenerateCave(32, 32, 3, 4, 3, 0.45f, RNG.XORShift64);

        cave.Smoothen();
        // Shrink returns a new map rather than changing this one, so the result has to be
        // reassigned before sections are hidden.
        cave = cave.Shrink();
        cave.HideInsignificantSections();

        CaveConverter converter = new CaveConverter();

        this.cave = converter.Convert(cave, RNG.XORShift64);
        ObjectCreator oc = new ObjectCreator();
        oc.CreateObjects(this.cave, 8, RNG.XORShift64);
        new CaveStructureCreator().CreateStructure(meshparent, this.cave, wallmaterial, dirtmaterial);
        new CaveObjectCreator().CreateObjects(gameObject, this.cave, RNG.XORShift64);
    }

    public void Create(int level) {

        foreach (Transform child in transform)
            Destroy(child.gameObject);

        meshparent = new GameObject("meshes");
        meshparent.transform.parent = transform;

        CaveGenerator generator = new CaveGenerator();
        // The side length grows by two cells per level; level 0 gives a 16x16 layout and level 3
        // gives 22x22.
        Map<bool> cave = generator.GenerateCave(16 + level*2, 16 + level*2, 3, 4, 3, 0.45f, RNG.XORShift64);

        cave.Smoothen();
        cave = cave.Shrink();
        cave.HideInsignificantSections();

        CaveConverter converter = new CaveConverter();

        this.cave = converter.Convert(cave, RNG.XORShift64);

        {
            // The hero is placed before the other objects, and both happen before any meshes are
            // created, so the structure and object creators see a fully populated map.
            ObjectCreator oc = new ObjectCreator();
            oc.CreateHero(this.cave, RNG.XORShift64);
            oc.CreateObjects(this.cave, level, RNG.XORShift64);
        }

        new CaveStructureCreator().CreateStructure(meshparent, this.cave, wallmaterial, dirtmaterial);
        new CaveObjectCreator().CreateObjects(gameObject, this.cave, RNG.XORShift64);
    }

}
