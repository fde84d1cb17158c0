/*
 * Thickens a triangle mesh by turning each face into a closed prism. The prism's front and back
 * caps sit half the width out along the face normal on each side, and three side quads join the
 * caps. Each face adds 8 triangles (24 vertices) to a flat list. That list is then welded into a
 * new SurfaceMesh that takes the input's colour, after which its normals are recomputed and its
 * neighbours are linked.
 */
using System.Collections.Generic;

internal sealed class RibbonBuilder
{
    //input triangle mesh and line width
    public static Mesh2 BuildRibbonMesh(Mesh2 trimesh, float width)
    {
        List<Vector33> verts = new List<Vector33>();
        for (int i = 0; i < trimesh.GetFaces().Length; i++)
        {
            // The prism is built from world-space vertices, so the output mesh is in world
            // coordinates.
            Vector33[] tri = trimesh.GetWorldVertices(i);

            //construct triangle moved forward along the normal
            Vector33 trip = trimesh.GetWorldNormal(i).Normalized();
            Vector33[] blowup = new Vector33[3];
            for (int j = 0; j < 3; j++)
            {
                // The caps sit half the width out on each side, giving a total thickness of width;
                // with width 2, each vertex moves 1 unit each way.
                blowup[j] = new Vector33(tri[j] + 0.5f * width * trip);
            }

            //construct triangle moved backward along the normal
            Vector33[] deflate = new Vector33[] { tri[0] - 0.5f * width * trip, tri[2] - 0.5f * width * trip, tri[1] - 0.5f * width * trip };

            // The back cap lists its vertices in 0, 2, 1 order, so it winds opposite to the front
            // cap. As a result, deflate[1] sits under vertex 2 and deflate[2] sits under vertex 1.
            verts.Add(new Vector33(blowup[0]));
            verts.Add(new Vector33(blowup[1]));
            verts.Add(new Vector33(blowup[2]));
            verts.Add(new Vector33(deflate[0]));
            verts.Add(new Vector33(deflate[1]));
            verts.Add(new Vector33(deflate[2]));

            // This pair of triangles closes the side along edge 1–2, using deflate[1] and
            // deflate[2] for the back ends.
            verts.Add(new Vector33(blowup[1]));
            verts.Add(new Vector33(deflate[1]));
            verts.Add(new Vector33(blowup[2]));

            verts.Add(new Vector33(blowup[1]));
            verts.Add(new Vector33(deflate[2]));
            verts.Add(new Vector33(deflate[1]));

            // This pair closes the side along edge 0–1.
            verts.Add(new Vector33(blowup[0]));
            verts.Add(new Vector33(deflate[2]));
            verts.Add(new Vector33(blowup[1]));

            verts.Add(new Vector33(blowup[0]));
            verts.Add(new Vector33(deflate[0]));
            verts.Add(new Vector33(deflate[2]));

            // This pair closes the side along edge 0–2, which completes the prism.
            verts.Add(new Vector33(deflate[0]));
            verts.Add(new Vector33(blowup[2]));
            verts.Add(new Vector33(deflate[1]));

            verts.Add(new Vector33(deflate[0]));
            verts.Add(new Vector33(blowup[0]));
            verts.Add(new Vector33(blowup[2]));
        }

        // Every three list entries make one triangle; for example, 10 input faces give 240
        // vertices and 80 faces.
        SurfaceMesh outmesh = new SurfaceMesh(Workspace.NextId(verts.Count / 3), trimesh.GetColor());
        outmesh.SetFaces(new Triangle3[verts.Count / 3]);
        outmesh.WeldVertices(verts.ToArray(), 30, 30, true, null);
        outmesh.RecomputeNormals(null);
        outmesh.LinkNeighbours(60, 35, true);

        return outmesh;
    }
}
