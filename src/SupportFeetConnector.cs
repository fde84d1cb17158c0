/*
 * Builds a connector mesh that ties support feet together at the base of a model, and stores it as
 * this object's only mesh. The constructor or ApplySettings stores the settings, then RebuildFeet
 * gathers foot positions with CalculateFeetPositions and turns them into triangles. For the
 * Minimal type it uses GetLinesMinimal, which builds bevelled frames over a triangulation of the
 * points. The other types use GetLinesGrid, which widens edges into strips, merges them and
 * extrudes them through GetLines. Attach and Detach must stay in step, because the base data is
 * written and read only outside the new-version format, followed by a property count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.io;
using MiteZa.objects;

[ModelType(FTypes.FSupportFeetConnector)]
internal sealed class SupportFeetConnector : AttachableBase, IPropertyHost
{
    /// <summary>
    /// Attach writes this zero count and Detach reads a count back, so the record holds no property
    /// values of its own.
    /// </summary>
    public short PropertyCount => 0;

    /// <summary>
    /// The order here must match Detach exactly: base data first, only in the old format, then the
    /// count.
    /// </summary>
    public void Attach(ISettingSetter setter)
    {
        if (!SerializationHelper.IsNewVersion)
        {
            base.Attach(setter);
        }
        SerializationHelper.WritePropertyCount(setter, this.PropertyCount);
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsNewVersion)
        {
            base.Detach(reader);
        }
        // The count read here is discarded, since there are no properties to read after it.
        SerializationHelper.ReadPropertyCount(reader);
    }
    /// <summary>
    /// The model and the settings must be set before RebuildFeet, which reads both. ResetStyles
    /// runs last because it styles the meshes that RebuildFeet has just created. Null settings are
    /// replaced by a new instance from the workspace support profile.
    /// </summary>
    public SupportFeetConnector(StlModel model, FSupportFeetConnectorSettings settings)
        : base(string.Empty)
    {
        SetModel(model);
        SetSettings(settings ?? (FSupportFeetConnectorSettings)Workspace.GetSupportProfile().SupportFeetConnectorSettings.CreateInstance());
        RebuildFeet();
        ResetStyles();
    }

    /// <summary>
    /// For the project reader, which fills the connector in Detach.
    /// </summary>
    public SupportFeetConnector()
    {
    }

    public SupportFeetConnector CloneSelf()
    {
        var result = (SupportFeetConnector)this.CloneCore();
        return result;
    }

    /// <summary>
    /// Once the base clone exists, the clone's settings are replaced by a new object from
    /// CreateInstance on this connector's settings.
    /// </summary>
    protected override ClonedObject CloneCore()
    {
        var obj = base.CloneCore();
        var supportFeetConnector = (SupportFeetConnector)obj;
        supportFeetConnector.SetSettings(this.Settings().CreateInstance());
        return obj;
    }
    /// <summary>
    /// For each mesh, all support flags are cleared first, and then only the auto, linear and raft
    /// supports are switched on.
    /// </summary>
    public override void ResetStyles()
    {
        foreach (Mesh2 mesh in this.GetMeshes())
        {
            mesh.Options.SetAllSupports(false);
            mesh.Options.SupportAuto = true;
            mesh.Options.SupportLinear = true;
            mesh.Options.RaftSupports = true;
        }
    }

    /// <summary>
    /// Foot points come from three sources, in this order. First, Point nodes of spruces flattened
    /// to Z 0. Then, when the model bottom is within supportHeight of the slice start, centroids of
    /// a sliced band, with stand nodes as a fallback. Finally, fewer than three points in total are
    /// replaced by the four box corners. Example: two spruce points on a model whose bottom sits 10
    /// above the slice start, with supportHeight 2, skip slicing; the count of 2 is under 3, so
    /// four corners are returned.
    /// </summary>
    public static List<Vector33> CalculateFeetPositions(StlModel stl, float supportHeight)
    {
        List<Vector33> result = new List<Vector33>();
        foreach (AttachableBase entity in stl.GetEntities())
        {
            if (!(entity is BaseSpruce))
            {
                continue;
            }

            // Only nodes of kind Point become feet; other node kinds are ignored.
            IEnumerable<DiagramNode> filteredNodes = from x in ((BaseSpruce)entity).GetNodes() where x.GetKind() == NodeKind.Point select x;
            foreach (DiagramNode node in filteredNodes)
            {
                Vector33 newPos = node.GetPosition();
                newPos.Z = 0.0f;
                result.Add(newPos);
            }
        }

        BoundingBox2 box = stl.GetBoundingBox();
        // Example: a bottom at 1.5 with a slice start of 0 and supportHeight 2 gives 1.5 < 2, so
        // the band is sliced.
        if (box.GetMin().Z - stl.GetSliceZStart() < supportHeight)
        {
            try
            {
                // A single-layer slicing job whose cancel check always returns false, so Run goes
                // to completion. Results[0] below relies on that one layer.
                LayoutEngine slicer = new LayoutEngine(new List<LayerSlice>
                {
                    new LayerSlice(2 * supportHeight, supportHeight, 0),
                }, Workspace.GetProcessSettings().CPUSlicingMultiThreaded)
                {
                    CancelCheck = () => false,
                    Handlers = new List<PrintStepBase>
                    {
                        new DefaultLayerProcessor(),
                    },
                };

                slicer.AddItems(stl);
                slicer.Run(Workspace.GetGeometrySettings().CurveReductionEpsilon);


                List<Contour> cutPoints = slicer.Results[0].GetLayers();

                foreach (Contour contour in cutPoints)
                {
                    result.Add(PointConverter.ToFloat(contour.GetCentroid3D()));
                }

                // When neither the slice nor the spruces gave any point, this throws on purpose to
                // send control into the stand-node fallback below.
                if (cutPoints.Count == 0 && result.Count == 0)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // The fallback reads only the first mesh's stand nodes, so it requires the model
                // to have at least one mesh.
                Vector33[] nodes = stl.GetMeshes().First().GetStandNodes();
                List<Vector33> high = new List<Vector33>();
                foreach (Vector33 node in nodes)
                {
                    // Math.Abs keeps nodes within supportHeight of Z 0 on either side of it.
                    if (Math.Abs(node.Z) < supportHeight)
                    {
                        high.Add(node);
                    }
                }

                var centroid = CentroidHelper.GetCentroid(high, 0.5);
                result.AddRange(centroid.Item1);
            }
        }

        // Fewer than three points cannot outline an area, so every collected point is dropped,
        // including spruce points, and the bounding box corners take their place.
        if (result.Count < 3)
        {
            result.Clear();

            result.Add(box.GetCorner0());
            result.Add(box.GetCorner1());
            result.Add(box.GetCorner2());
            result.Add(box.GetCorner3());
        }

        return result;
    }

    /// <summary>
    /// Existing meshes are cleared before rebuilding, so the object ends with the single
    /// SurfaceMesh added below. When GetLinesMinimal returns nothing, for example after its
    /// triangulation throws, the grid path is used instead. With a Minimal type, that path draws
    /// the point contour.
    /// </summary>
    public void RebuildFeet()
    {
        ResetAllMaterials();
        this.GetMeshes().Clear();
        var cfg = (FSupportFeetConnectorSettings)this.Settings();

        var nodes = CalculateFeetPositions(this.Model(), cfg.Height);

        var pairs = new List<Triangle2>();

        if (cfg.Type == FeetConnectorType.Minimal)
        {
            pairs = GetLinesMinimal(cfg, nodes);
            if (pairs.Count == 0)
            {
                pairs = GetLinesGrid(cfg, nodes);
            }
        }
        else
        {
            pairs = GetLinesGrid(cfg, nodes);
        }


        var nodeWire = new SurfaceMesh(Workspace.GetProcessSettings().NodeColor, pairs)
        {
        };

        this.GetMeshes().Add(nodeWire);
    }


    /// <summary>
    /// Edges are chosen by type. Fewer than four points, or the Minimal type, use the contour of
    /// the points. Spider joins each point to the average XY of all points. Grid and GridBuildPlate
    /// lay parallel lines in X and Y. Any exception falls back to the contour. The edges are then
    /// de-duplicated, widened, merged, simplified and extruded.
    /// </summary>
    private List<Triangle2> GetLinesGrid(FSupportFeetConnectorSettings settings, List<Vector33> basePoints)
    {
        List<Triangle2> result = new List<Triangle2>();
        List<Edge2> pairs = new List<Edge2>();
        try
        {
            if (basePoints.Count < 4)
            {
                pairs = Model3DHelper.GetContour(basePoints);
            }
            else if (settings.Type == FeetConnectorType.Minimal)
            {
                pairs = Model3DHelper.GetContour(basePoints);
            }
            else if (settings.Type == FeetConnectorType.Spider)
            {
                var avgX = basePoints.Average(x => x.X);
                var avgY = basePoints.Average(x => x.Y);
                foreach (var basePoint in basePoints)
                {
                    pairs.Add(new Edge2(new Vector33(basePoint.X, basePoint.Y, 0f), new Vector33(avgX, avgY, 0f)));
                }
            }
            else if (settings.Type == FeetConnectorType.Grid)
            {
                BoundingBox2 box = this.Model().GetBoundingBox();


                // Example: with Width 0.5, the step d is 3, so a box from X 0 to 10 gets lines at
                // 0, 3, 6 and 9. The max side itself gets no line because the test is strict. A
                // Width of 0 would give a step of 0 and the loop would not advance.
                var d = settings.Width * 6.0f;
                for (float x = box.GetMin().X; x < box.GetMax().X; x += d)
                {
                    pairs.Add(new Edge2(new Vector33(x, box.GetMin().Y, 0f), new Vector33(x, box.GetMax().Y, 0f)));
                }

                for (float y = box.GetMin().Y; y < box.GetMax().Y; y += d)
                {
                    pairs.Add(new Edge2(new Vector33(box.GetMin().X, y, 0f), new Vector33(box.GetMax().X, y, 0f)));
                }
            }
            else if (settings.Type == FeetConnectorType.GridBuildPlate)
            {
                Vector2 min = Workspace.GetSmallSettings().GetBuildPlatePosition();
                Vector2 max = Workspace.GetSmallSettings().GetBuildPlatePositionAdded();
                float d = Workspace.GetProcessSettings().GridSizeMm;
                // The lines start half a cell in from the plate edge. Example: min 0, max 100 and
                // d 10 give lines at 5, 15 and so on up to 95, ten in each direction.
                for (float x = min.X + d / 2; x < max.X; x += d)
                {
                    pairs.Add(new Edge2(new Vector33(x, min.Y, 0f), new Vector33(x, max.Y, 0f)));
                }

                for (float y = min.Y + d / 2; y < max.Y; y += d)
                {
                    pairs.Add(new Edge2(new Vector33(min.X, y, 0f), new Vector33(max.X, y, 0f)));
                }
            }
        }
        catch (Exception ex)
        {
            pairs = Model3DHelper.GetContour(basePoints);
        }

        // No edges means no triangles. This happens when the type matches none of the branches
        // above.
        if (pairs.Count == 0)
        {
            return new List<Triangle2>();
        }

        List<Edge2> cleared = new List<Edge2>();
        foreach (Edge2 pair in pairs)
        {
            // An edge is kept only if no already kept edge has the same endpoints, in either
            // direction, within a squared distance of 1e-3, which is about 0.032 units. Each check
            // scans all kept edges.
            if (!cleared.Any(x => (pair.A - x.A).LengthSquared() < 1e-3f && (pair.B - x.B).LengthSquared() < 1e-3f) &&
                !cleared.Any(x => (pair.A - x.B).LengthSquared() < 1e-3f && (pair.B - x.A).LengthSquared() < 1e-3f))
            {
                cleared.Add(pair);
            }
        }

        List<List<Vector2>> contours = new List<List<Vector2>>();


        // Each strip is first made with half-width Width/2 − taper, which is Width/4. The later
        // offset by taper restores the full width. Example: Width 2 gives strips of half-width
        // 0.5, which grow by 0.5 to a total width of 2.
        var taper = settings.Width / 4.0f;
        
        foreach (Edge2 pair in cleared)
        {
            var direction = (pair.B.ToVector2() - pair.A.ToVector2()).GetNormalized();
            Vector2 normal = new Vector2(-direction.Y, direction.X);

            var offset = settings.Width * 0.5f - taper;

            List<Vector2> square = new List<Vector2>();
            square.Add(pair.A.ToVector2() + -normal * offset);
            square.Add(pair.B.ToVector2() + -normal * offset);
            square.Add(pair.B.ToVector2() + normal * offset);
            square.Add(pair.A.ToVector2() + normal * offset);
            contours.Add(square);
        }

        // Paths are scaled by 1000 to integers, unioned so overlapping strips merge, grown by
        // taper, and scaled back. Coordinates therefore round to 0.001.
        var newContours = Geometry2.FromIntPathsF(Geometry2.OffsetPathsScaled(Geometry2.UnionPaths(Geometry2.ToIntPaths(contours, 1000)), taper, 1000), 1000);
        
            {
                List<List<Vector2>> newContours1 = new List<List<Vector2>>();

                foreach (var newContour in newContours)
                {
                    // Each merged outline is simplified with a 0.01 tolerance, and any edge longer
                    // than 3 × Width is split.
                    var t = PolylineTools.SubdivideLongEdges(PolylineTools.SimplifyDouglasPeucker(newContour, 0.01f), settings.Width * 3);
                    newContours1.Add(t);
                }


                // Up to 50 attempts are made. After a failure, every vertex of every contour is
                // shifted by the same small random vector before the next try. If all attempts
                // fail, result keeps the triangles of the last attempt, because it is cleared only
                // at the start of each attempt.
                bool success = false;
                for (int i = 0; i < 50 && !success; i++)
                {
                    result.Clear();
                    success = GetLines(newContours1, result, settings);
                    if (!success)
                    {
                        DrawHub.WriteDebug("Trying again cut fix #" + i);
                        Vector2 add = new Vector2(ArrayUtil.Random(0.05f));
                        foreach (var newContour1 in newContours1)
                        {
                            for (int index = 0; index < newContour1.Count; index++)
                            {
                                newContour1[index] += add;
                            }
                        }
                    }
                }
            }
        

        return result;
    }

    /// <summary>
    /// The Taper clamp writes back into the settings object that was passed in. Example: Width 2
    /// with Taper −1 becomes Taper −0.5, so the inner bevel distance Width/2 + Taper stays at least
    /// Width/4. Any exception returns an empty list, which sends RebuildFeet to the grid path.
    /// </summary>
    private List<Triangle2> GetLinesMinimal(FSupportFeetConnectorSettings settings, List<Vector33> basePoints)
    {
        {
            if (settings.Taper < -settings.Width / 4.0f)
            {
                settings.Taper = -settings.Width / 4.0f;
            }
        }
        List<Triangle2> pairs = new List<Triangle2>();
        DrawHub.ClearAll();
        
        try
        {
            foreach (var triangle in MeshBuilder.TriangulatePoints(basePoints))
            {
                var p = new[] { triangle.FirstVertex, triangle.SecondVertex, triangle.ThirdVertex };
                // After these calls, p and newPoints1 are read as the bevelled corners. p is
                // bevelled by Width/2 and newPoints1 by Width/2 + Taper.
                var intersection = Geometry2.BevelTriangle(settings.Width / 2, p, triangle.IsFirstBoundary, triangle.IsSecondBoundary, triangle.IsThirdBoundary);

                var newPoints1 = new[] { triangle.FirstVertex, triangle.SecondVertex, triangle.ThirdVertex };
                var intersection2 = Geometry2.BevelTriangle(settings.Width / 2.0f + settings.Taper, newPoints1, triangle.IsFirstBoundary, triangle.IsSecondBoundary, triangle.IsThirdBoundary);
                Vector33[] z = new[] { new Vector33(triangle.FirstVertex), new Vector33(triangle.SecondVertex), new Vector33(triangle.ThirdVertex) };
                Vector33[] point = new[] { new Vector33(triangle.FirstVertex.X, triangle.FirstVertex.Y, settings.Height), new Vector33(triangle.SecondVertex.X, triangle.SecondVertex.Y, settings.Height), new Vector33(triangle.ThirdVertex.X, triangle.ThirdVertex.Y, settings.Height) };
                // When both bevels succeed, the triangle becomes a frame with a hole. The first
                // six triangles form the sloped inner wall from bevelled at the bottom to point1
                // at the top. The next six form the top ring from point to point1, and the last
                // six form the bottom ring from z to bevelled.
                if (intersection2 && intersection)
                {
                    Vector33[] bevelled = new[] { new Vector33(p[0]), new Vector33(p[1]), new Vector33(p[2]) };
                    Vector33[] point1 = new[] { new Vector33(newPoints1[0].X, newPoints1[0].Y, settings.Height), new Vector33(newPoints1[1].X, newPoints1[1].Y, settings.Height), new Vector33(newPoints1[2].X, newPoints1[2].Y, settings.Height) };
                    pairs.Add(new Triangle2(bevelled[1], bevelled[0], point1[1]));
                    pairs.Add(new Triangle2(point1[1], bevelled[0], point1[0]));
                    pairs.Add(new Triangle2(bevelled[2], bevelled[1], point1[2]));
                    pairs.Add(new Triangle2(point1[2], bevelled[1], point1[1]));
                    pairs.Add(new Triangle2(bevelled[0], bevelled[2], point1[0]));
                    pairs.Add(new Triangle2(point1[0], bevelled[2], point1[2]));

                    pairs.Add(new Triangle2(point[0], point[1], point1[1]));
                    pairs.Add(new Triangle2(point[0], point1[1], point1[0]));
                    pairs.Add(new Triangle2(point[1], point[2], point1[2]));
                    pairs.Add(new Triangle2(point[1], point1[2], point1[1]));
                    pairs.Add(new Triangle2(point[2], point[0], point1[0]));
                    pairs.Add(new Triangle2(point[2], point1[0], point1[2]));

                    pairs.Add(new Triangle2(z[1], z[0], bevelled[1]));
                    pairs.Add(new Triangle2(bevelled[1], z[0], bevelled[0]));
                    pairs.Add(new Triangle2(z[2], z[1], bevelled[2]));
                    pairs.Add(new Triangle2(bevelled[2], z[1], bevelled[1]));
                    pairs.Add(new Triangle2(z[0], z[2], bevelled[0]));
                    pairs.Add(new Triangle2(bevelled[0], z[2], bevelled[2]));
                }
                else
                {
                    // When a bevel fails, the triangle is filled solid: a cap at Height, and a cap
                    // at 0 with two vertices swapped so that it faces the other way.
                    pairs.Add(new Triangle2(triangle.FirstVertex, triangle.SecondVertex, triangle.ThirdVertex, settings.Height));
                    pairs.Add(new Triangle2(triangle.SecondVertex, triangle.FirstVertex, triangle.ThirdVertex, 0f));
                }

                // Outer walls are added only on edges flagged as boundary, so edges shared by
                // neighbouring triangles get no wall between them.
                if (triangle.IsFirstBoundary)
                {
                    pairs.Add(new Triangle2(z[0], z[1], point[1]));
                    pairs.Add(new Triangle2(z[0], point[1], point[0]));
                }

                if (triangle.IsSecondBoundary)
                {
                    pairs.Add(new Triangle2(z[1], z[2], point[2]));
                    pairs.Add(new Triangle2(z[1], point[2], point[1]));
                }

                if (triangle.IsThirdBoundary)
                {
                    pairs.Add(new Triangle2(z[2], z[0], point[0]));
                    pairs.Add(new Triangle2(z[2], point[0], point[2]));
                }
            }
        }
        catch (Exception ex)
        {
            pairs = new List<Triangle2>();
        }

        return pairs;
    }

    /// <summary>
    /// The contours are triangulated as a bottom cap at 0 and a top cap at Height. Then each
    /// contour edge, wrapping from the last vertex to the first, gets two wall triangles. The wall
    /// triangles stay in pairs even when false is returned, so the caller clears the list before
    /// retrying.
    /// </summary>
    private bool GetLines(List<List<Vector2>> contours, List<Triangle2> pairs, FSupportFeetConnectorSettings settings)
    {
        int i;
        List<Triangle2> lines1 = MeshBuilder.TriangulateContours(contours, 0.0f, true, false);
        List<Triangle2> lines2 = MeshBuilder.TriangulateContours(contours, settings.Height, false, false);
        pairs.AddRange(lines1);
        pairs.AddRange(lines2);

        // lenCorrect holds the cap triangle count. halfOfLenCorrect counts wall triangles, two per
        // edge.
        int halfOfLenCorrect = 0;
        int lenCorrect = pairs.Count;
        foreach (List<Vector2> contour in contours)
        {
            for (i = 0; i < contour.Count; i++)
            {
                var pos1 = contour[i];
                var pos2 = contour[i == (contour.Count - 1) ? 0 : i + 1];
                Triangle2 line = new Triangle2(new Vector33(pos2.X, pos2.Y, settings.Height), new Vector33(pos1.X, pos1.Y, settings.Height), new Vector33(pos1.X, pos1.Y, 0.0f));
                Triangle2 line100 = new Triangle2(new Vector33(pos2.X, pos2.Y, settings.Height), new Vector33(pos1.X, pos1.Y, 0.0f), new Vector33(pos2.X, pos2.Y, 0.0f));
                halfOfLenCorrect += 2;
                pairs.Add(line);
                pairs.Add(line100);
            }
        }

        // This fails when there are fewer cap triangles than contour edges. Example: one square
        // gives 4 edges and 8 walls, so the threshold is 4. Two caps of 2 triangles each pass,
        // while caps that failed with 0 triangles do not.
        if (lenCorrect < halfOfLenCorrect / 2)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// This follows the same order as the constructor: store the settings, rebuild, then restyle.
    /// </summary>
    public override void ApplySettings(FAttachedObjectSettings settings)
    {
        SetSettings((FSupportFeetConnectorSettings)settings);
        RebuildFeet();
        ResetStyles();
        SelectByFlags(0u);
    }
    
    /// <summary>
    /// The opacity change touches only the first mesh, which RebuildFeet makes the only one. When
    /// GlobalMin.Z is below 0 and the hide flag is set, the base refresh is skipped.
    /// </summary>
    public override void RefreshAll()
    {
        if (Workspace.SkipSupportFeetConnectorsUpdate)
        {
            return;
        }

        if (Workspace.GlobalMin.Z < 0f)
        {
            if (GetMeshes().Count > 0)
            {
                this.GetMeshes().First().SetOpacity(0.3f);
            }

            if (Workspace.HideSupportFeetConnectors)
            {
                return;
            }
        }
        else
        {
            if (GetMeshes().Count > 0)
            {
                this.GetMeshes().First().SetOpacity(1f);
            }
        }

        base.RefreshAll();
    }

    public override void Move(float dx, float dy, float dz, Vector33 unitZn)
    {
        // Only a pure Z move is applied. A move with any X or Y part is handled by
        // Shift.
        if (dz != 0.0f && dx == 0.0f && dy == 0.0f)
        {
            foreach (Mesh2 nodeWireFrame in GetMeshes())
            {
                nodeWireFrame.Rotate(dx, dy, dz, unitZn, false);
            }
        }
    }

    /// <summary>
    /// dz is never applied here, so a shift with only dz leaves the meshes unchanged. Z-only moves
    /// go through Move.
    /// </summary>
    public override void Shift(float dx, float dy, float dz)
    {
        if (dx != 0.0f || dy != 0.0f)
        {
            foreach (Mesh2 nodeWireFrame in GetMeshes())
            {
                // The horizontal move goes through Translate with dz fixed at 0.
                nodeWireFrame.Translate(dx, dy, 0.0f);
            }
        }
    }
}
