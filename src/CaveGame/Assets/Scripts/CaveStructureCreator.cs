/*
 * Goes over every cell once: an open cell adds a dirt quad behind it, and a wall cell adds a quad
 * on each side that borders an open cell inside the map. Every quad goes through AddQuad into one
 * of two MeshCreators, and each creator becomes a child object of parent.
 */
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Math;
using CaldeLia.Unity.Geometry;
using UnityEngine;

namespace Assets.Scripts {
    /// <summary>
    /// builds the cave's meshes: the faces of wall cells toward open cells, and the dirt behind the
    /// open cells; cell (x, y) is centred at (x, y, 0)
    /// </summary>
    public class CaveStructureCreator {

        /// <summary>
        /// UVs for the corners in the order AddQuad adds them: (-u,-v), (+u,-v), (+u,+v), (-u,+v).
        /// </summary>
        static readonly Vector2[] quaduv = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };

        public void CreateStructure(GameObject parent, Map<CaveCell> map, Material wallmaterial, Material dirtmaterial) {
            MeshCreator walls = new MeshCreator();
            MeshCreator dirt = new MeshCreator();
            foreach (Vector2i cell in map.Cells()) {
                Vector3 centre = new Vector3(cell.X, cell.Y, 0f);
                if (!map[cell.X, cell.Y].IsWall) {
                    // The dirt quad sits half a unit toward +z from the cell centre, spans the
                    // cell in x and y, and has -z as its normal.
                    AddQuad(dirt, centre + new Vector3(0f, 0f, 0.5f), Vector3.right, Vector3.up, Vector3.back);
                    continue;
                }
                // Sides at the map edge get no face, since AddWallFace skips neighbours outside
                // the map.
                AddWallFace(walls, map, cell.X, cell.Y, 1, 0);
                AddWallFace(walls, map, cell.X, cell.Y, -1, 0);
                AddWallFace(walls, map, cell.X, cell.Y, 0, 1);
                AddWallFace(walls, map, cell.X, cell.Y, 0, -1);
            }

            GameObject wallobject = CreateObject(parent, "walls", walls.Create("walls"), wallmaterial);
            // Only the walls get a collider, sharing the walls' mesh; the tag must exist in the
            // project's tag list, or setting it fails.
            wallobject.tag = "cave";
            wallobject.AddComponent<MeshCollider>().sharedMesh = wallobject.GetComponent<MeshFilter>().mesh;
            CreateObject(parent, "dirt", dirt.Create("dirt"), dirtmaterial);
        }

        static void AddWallFace(MeshCreator creator, Map<CaveCell> map, int x, int y, int dx, int dy) {
            if (!map.IsValid(x + dx, y + dy) || map[x + dx, y + dy].IsWall)
                return;
            Vector3 normal = new Vector3(dx, dy, 0f);
            // side is the normal turned 90° about z; for example, normal (1, 0, 0) gives side (0,
            // 1, 0). With v = forward, the quad covers the shared cell edge, one unit along side
            // and one along z.
            Vector3 side = new Vector3(-dy, dx, 0f);
            AddQuad(creator, new Vector3(x, y, 0f) + normal * 0.5f, side, Vector3.forward, normal);
        }

        /// <summary>
        /// adds a unit quad centred at centre, spanned by the unit vectors u and v
        /// </summary>
        static void AddQuad(MeshCreator creator, Vector3 centre, Vector3 u, Vector3 v, Vector3 normal) {
            int start = creator.Count;
            creator.AddData(centre - u * 0.5f - v * 0.5f, quaduv[0], normal);
            creator.AddData(centre + u * 0.5f - v * 0.5f, quaduv[1], normal);
            creator.AddData(centre + u * 0.5f + v * 0.5f, quaduv[2], normal);
            creator.AddData(centre - u * 0.5f + v * 0.5f, quaduv[3], normal);
            // Two triangles that share the diagonal from corner 0 to corner 2.
            creator.AddFaces(start, start + 2, start + 1, start, start + 3, start + 2);
        }

        static GameObject CreateObject(GameObject parent, string name, Mesh mesh, Material material) {
            GameObject @object = new GameObject(name);
            @object.transform.parent = parent.transform;
            @object.AddComponent<MeshFilter>().mesh = mesh;
            @object.AddComponent<MeshRenderer>().material = material;
            return @object;
        }
    }
}
