/*
 * Accumulates mesh data for cells under material names and turns it into one Unity mesh per
 * material. AddCell emits floor and ceiling quads plus a wall quad for each set cardinal bit, and
 * AddDoorFrame adds box geometry built by Shape. Both feed the per-material MeshCreator through
 * AddSurface, which offsets face indices by the vertices already stored. Data keeps accumulating
 * until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldeLia.Math;
using CaldeLia.Math.Geometry;
using CaldeLia.Unity.Geometry;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CaldeLia.Maps.Generators.Geometry {

    /// <summary>
    /// creates mesh for minimalistic retro like environments
    /// </summary>
    public class RetroCellGenerator {
        /// <summary>
        /// Corners of the unit cell: 0-3 are the floor square at y=0, 4-7 the square at height 1
        /// used for the ceiling and wall tops, and 8-11 a square at height 2.
        /// </summary>
        private readonly Vector3[] vertices = new Vector3[] {
            new Vector3(0, 0, 0),
            new Vector3(1, 0, 0),
            new Vector3(1, 0, 1),
            new Vector3(0, 0, 1),
            new Vector3(0, 1, 0),
            new Vector3(1, 1, 0),
            new Vector3(1, 1, 1),
            new Vector3(0, 1, 1),
            new Vector3(0, 2, 0),
            new Vector3(1, 2, 0),
            new Vector3(1, 2, 1),
            new Vector3(0, 2, 1),
        };
        private readonly Vector2[] uvs = new Vector2[] {
            new Vector2(0, 0),new Vector2(1, 0),new Vector2(1, 1),new Vector2(0, 1),new Vector2(1, 2),new Vector2(0, 2)
        };
        /// <summary>
        /// Indexed by surface: 0 and 1 face +x and -x for the west and east walls, 2 and 3 face up
        /// and down for floor and ceiling, and 4 and 5 face -z and +z for the north and south
        /// walls, so every surface faces into the cell.
        /// </summary>
        private readonly Vector3[] normals = new Vector3[] {
            new Vector3(1, 0, 0),new Vector3(-1, 0, 0),new Vector3(0, 1, 0),new Vector3(0, -1, 0),new Vector3(0, 0, -1),new Vector3(0, 0, 1)
        };

        /// <summary>
        /// One MeshCreator per material name, created on first use by GetCreator; the keys become
        /// the names passed to the created meshes.
        /// </summary>
        private readonly Dictionary<string, MeshCreator> creators = new Dictionary<string, MeshCreator>();

        /// <summary>
        /// creates a generator
        /// </summary>
        public RetroCellGenerator(float scale=1) {
            // Scaling is applied once to the corner table, so cell locations passed to AddCell
            // must already be in scaled units; the door frame boxes use fixed sizes.
            for(int i = 0; i < vertices.Length; ++i)
                vertices[i] *= scale;
        }

        private MeshCreator GetCreator(string material) {
            MeshCreator creator;
            if(!creators.TryGetValue(material, out creator))
                creators[material] = creator = new MeshCreator();
            return creator;
        }

        /// <summary>
        /// clears the internal mesh data
        /// </summary>
        public void Clear() {
            creators.Clear();
        }

        /// <summary>
        /// adds a cell to the mesh
        /// </summary>
        /// <param name="location">location of the cell as translation of the unit cell</param>
        /// <param name="pattern">connection pattern</param>
        public void AddCell(Vector3 location, Direction2 pattern, Direction2 floorpattern) {
            AddSurface(GetCreator("floor"), new[] {vertices[0] + location, vertices[3] + location, vertices[2] + location, vertices[1] + location},
                                           new Vector2[] { uvs[0], uvs[3], uvs[2], uvs[1] },normals[2]);
            AddSurface(GetCreator("ceiling"), new[] {vertices[4] + location, vertices[5] + location, vertices[6] + location,vertices[7] + location},
                                               new Vector2[]{uvs[0], uvs[1], uvs[2], uvs[3]}, normals[3]);

            // The west wall sits at x=0 and the east wall at x=1; the north wall is at z=1 and the
            // south wall at z=0. Each quad runs from its bottom edge up.
            if((pattern & Direction2.West)!=0)
                AddSurface(GetCreator("bricks"), new[] { vertices[0] + location, vertices[4] + location,vertices[7] + location, vertices[3] + location},
                                                 new Vector2[] { uvs[0], uvs[3], uvs[2], uvs[1] }, normals[0]);

            if((pattern & Direction2.East)!=0)
                AddSurface(GetCreator("bricks"), new[] { vertices[2] + location, vertices[6] + location,vertices[5] + location, vertices[1] + location},
                                                 new Vector2[] {uvs[0], uvs[3], uvs[2], uvs[1]}, normals[1]);

            if((pattern & Direction2.North)!=0)
                AddSurface(GetCreator("bricks"), new[] { vertices[3] + location, vertices[7] + location,vertices[6] + location ,vertices[2] + location},
                                                 new Vector2[] {uvs[0], uvs[3], uvs[2], uvs[1]}, normals[4]);

            if((pattern & Direction2.South)!=0)
                AddSurface(GetCreator("bricks"), new[] {vertices[1] + location, vertices[5] + location, vertices[4] + location,vertices[0] + location },
                                                 new Vector2[] {uvs[0], uvs[3], uvs[2], uvs[1]}, normals[5]);
        }

        /// <summary>
        /// True when any corner is enclosed, meaning both cardinal neighbours and the diagonal
        /// between them are set, for example North, NorthEast and East.
        /// </summary>
        private bool IsRoom(Direction2 pattern) {
            return (pattern & (Direction2.North | Direction2.NorthEast | Direction2.East)) == (Direction2.North | Direction2.NorthEast | Direction2.East)
                || (pattern & (Direction2.West | Direction2.NorthWest | Direction2.North)) == (Direction2.West | Direction2.NorthWest | Direction2.North)
                || (pattern & (Direction2.East | Direction2.SouthEast | Direction2.South)) == (Direction2.East | Direction2.SouthEast | Direction2.South)
                || (pattern & (Direction2.West | Direction2.SouthWest | Direction2.South)) == (Direction2.West | Direction2.SouthWest | Direction2.South);
        }

        /// <summary>
        /// adds a door frame to a cell
        /// </summary>
        public void AddDoorFrame(Vector3 location, Direction2 pattern) {
            GeometryData rmesh;
            // With neither North nor South set, the frame runs along x: two posts 0.245 wide
            // centred at x=0.125 and 0.875, each 0.8 high, and a lintel 1 wide centred at y=1.4
            // that spans heights 0.8 to 2.0. Otherwise the same boxes are laid out along z.
            if((pattern & (Direction2.North | Direction2.South)) == 0) {
                rmesh = GeometryData.Combine(Shape.Box(0.245f, 0.8f, 0.2f, new ShapeModifier(0.125f, 0.4f, 0.5f,Direction3.South | Direction3.North | Direction3.East)),
                                         Shape.Box(0.245f, 0.8f, 0.2f,new ShapeModifier(0.875f, 0.4f, 0.5f,Direction3.South | Direction3.North | Direction3.West)),
                                         Shape.Box(1f,1.2f,0.2f,new ShapeModifier(0.5f,1.4f,0.5f,Direction3.South | Direction3.North | Direction3.Bottom)));
            } else {
                rmesh = GeometryData.Combine(Shape.Box(0.2f, 0.8f, 0.245f, new ShapeModifier(0.5f, 0.4f, 0.125f, Direction3.North | Direction3.West | Direction3.East)),
                                         Shape.Box(0.2f, 0.8f, 0.245f, new ShapeModifier(0.5f, 0.4f, 0.875f, Direction3.South | Direction3.West | Direction3.East)),
                                         Shape.Box(0.2f, 1.2f, 1f, new ShapeModifier(0.5f, 1.4f, 0.5f, Direction3.Bottom | Direction3.West | Direction3.East)));
            }
            // Shape coordinates lie in the unit cell, so translating by the location places the
            // frame the same way AddCell places its quads.
            rmesh = rmesh.Translate(location.x,location.y, location.z);

            AddSurface(GetCreator("bricks"), rmesh);
        }

        /// <summary>
        /// creates unity meshes from internal mesh data
        /// </summary>
        /// <returns>enumerable of unity meshes</returns>
        public IEnumerable<Mesh> CreateMeshes() {
            foreach(KeyValuePair<string,MeshCreator> kvp in creators) {
                yield return kvp.Value.Create(kvp.Key);
            }
        }

        private void AddSurface(MeshCreator creator, Vector3[] vertices, Vector2[] uv,Vector3 normal) {
            // Count is read before adding, so the face indices address the four vertices added
            // here. With 8 vertices already stored, the quad becomes triangles 8,9,11 and 11,9,10,
            // split along the diagonal between corners 1 and 3.
            int reference = creator.Count;

            for(int i=0;i<vertices.Length;++i)
                creator.AddData(vertices[i],uv[i],normal);

            creator.AddFaces(reference,reference+1,reference+3,reference+3,reference+1,reference+2);
        }

        private void AddSurface(MeshCreator creator, GeometryData data) {
            int reference = creator.Count;

            // Coordinates and normals hold three floats per vertex and textures hold two, so
            // vertex i reads from offsets 3i and 2i.
            for(int i=0;i*3<data.Coordinates.Length;++i) {
                int c = i * 3;
                int u = i << 1;
                creator.AddData(new Vector3(data.Coordinates[c], data.Coordinates[c + 1], data.Coordinates[c + 2]),
                                new Vector2(data.Textures[u],data.Textures[u+1]),
                                new Vector3(data.Normals[c],data.Normals[c+1],data.Normals[c+2]));
            }

            // Shape faces index the shape's own vertices from zero, so they are shifted past the
            // vertices already in the creator.
            creator.AddFaces(data.Faces.Select(f => f+reference));
        }
    }
}
