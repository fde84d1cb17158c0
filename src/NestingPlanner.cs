/*
 * Nests the selected parts of each standing level onto a plate rectangle taken from the workspace
 * camera state, as a job that can be stopped through KeepRunning. Run groups parts by level, and
 * BuildShapes turns each model and linked copy into an inflated, simplified footprint polygon. The
 * shapes are then handed to PlaceShape largest first. PlaceShape tries several rotations in every
 * free region and keeps the cheapest route. Each placement is cut out of the shared freeRegions
 * list and applied to the model or linked copy. Models that fit nowhere are parked in a row
 * starting at x = -SizeX/2, y = SizeY/2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.fobject;
using MiteZa.objects;
using SkiaSharp;

/// <summary>
/// Constructor settings stay fixed for the job, except lastXYAngle, which Run may lower to 1; it
/// then stays 1 for all later levels.
/// </summary>
internal sealed class NestingPlanner : JobBase, ISessionScope
{
    /// <summary>
    /// Count of selected parts in the default part state, taken when the job is built.
    /// </summary>
    private int angleLayers;
    /// <summary>
    /// Number of shapes at the current level that found no place; it is reset to zero at the start
    /// of every level.
    /// </summary>
    private int skippedCount;
    private List<Guid> specialId;
    /// <summary>
    /// Holds the bounding-box area of the smallest shape at the current level, and is used as the
    /// minimum area a free region must keep to survive.
    /// </summary>
    private double minPourWidth;
    private bool mouldRing = false;
    /// <summary>
    /// When null, BuildShapes fills it with the selected linked copies on first use and reuses that
    /// list for later levels.
    /// </summary>
    private List<FLinkedCopy> fLinkedCopies;
    /// <summary>
    /// Clearance around every footprint: boxes grow by twice this on each axis and outlines are
    /// inflated by it. It also sets the simplification tolerances and the gap between parked parts.
    /// </summary>
    float draw3DBlock = 1;
    /// <summary>
    /// Number of rotation tries per shape, spread evenly over 360 degrees.
    /// </summary>
    private int lastXYAngle = 7;
    /// <summary>
    /// Polygons of plate area still free at the current level; PlaceShape replaces the list after
    /// every placement.
    /// </summary>
    private List<List<Point2D>> freeRegions = new List<List<Point2D>>();

    /// <summary>
    /// bl is the clearance, damo switches on the ojg outline mode and bc is the rotation count.
    /// specialIds, when given, limits models to those ids; fLinkedCopies, when given, replaces the
    /// workspace selection of linked copies.
    /// </summary>
    public NestingPlanner(LogMessageHandler machineClass, StatusCallback bs, float bl, int bc, bool damo = false, List<Guid> specialIds = null, List<FLinkedCopy> fLinkedCopies = null)
        : base(bs, machineClass)
    {
        draw3DBlock = bl;
        mouldRing = damo;
        lastXYAngle = bc;
        SetAngleLayers(Workspace.Stls.Count(x => x.IsInSelection() && x.GetPartState() == default(PartState)));
        // Replaces the camera state with a fresh PageLayout holding the same left, top, width and
        // height values.
        Workspace.SetCameraState(new PageLayout(Workspace.GetCameraState().Left, Workspace.GetCameraState().Top, Workspace.GetCameraState().Width, Workspace.GetCameraState().Height));
        specialId = specialIds;
        this.fLinkedCopies = fLinkedCopies;
    }

    private int GetAngleLayers()
    {
        return angleLayers;
    }

    private void SetAngleLayers(int v)
    {
        angleLayers = v;
    }

    private int GetSkippedCount()
    {
        return skippedCount;
    }

    private void SetSkippedCount(int v)
    {
        skippedCount = v;
    }

    /// <summary>
    /// Debug-only: with a debugger attached, draws the points as a closed loop of lines at z = 0.5,
    /// with the last point joined back to index 0.
    /// </summary>
    private void DrawPolygon(List<Point2D> points, SKColor color)
    {
        if (!Debugger.IsAttached) return;
        float z = 0.5f;
        for (int i = 0; i < points.Count; i++)
        {
            int next = i + 1;
            if (next == points.Count)
            {
                next = 0;
            }
            Vector33 from = new Vector33((float)points[i].X, (float)points[i].Y, z);
            Vector33 to = new Vector33((float)points[next].X, (float)points[next].Y, z);
            DrawHub.AddLine(new LineSegment2(from, to, color, string.Empty, 2f, true, false));
        }
    }

    /// <summary>
    /// Debug-only: outlines each region in its own random light color through DrawPolygon.
    /// </summary>
    private void DrawRegions(List<List<Point2D>> regions)
    {
        if (!Debugger.IsAttached) return;
        foreach (List<Point2D> region in regions)
        {
            DrawPolygon(region, DrawingHelpers.RandomLightColor());
        }
    }

    protected override void Run()
    {
        // One nesting pass per distinct standing level among the selected default-state parts.
        List<float> heights = Workspace.Stls.Where(x => x.GetPartState() == default(PartState) && x.IsInSelection()).Select(x => x.GetStandingLevel()).Distinct().ToList();
        // Recording stays on for the whole job and is switched off after the loops, even when the
        // run is stopped early.
        Workspace.RecordsTransformChanges = true;
        foreach (float height in heights)
        {
            List<Polygon> shapes = BuildShapes(height);
            if (shapes.Count == 0) continue;
            // Largest bounding-box area first; areas 120, 80 and 30 are placed in that order, and
            // minPourWidth becomes 30.
            shapes = shapes.OrderByDescending(s => s.GetOffset()).ToList();
            minPourWidth = shapes.Last().GetOffset();
            // Any linked copy at this level forces a single unrotated try per shape.
            if (shapes.Count(s => s.IsClosed) > 0)
            {
                lastXYAngle = 1;
            }
            Polygon plate = CreatePlateShape();
            // Each level starts again from the whole plate as one free region.
            freeRegions = new List<List<Point2D>>();
            freeRegions.Add(plate.GetPoints());
            // First park slot; later skipped models continue along X from here.
            Vector33 parkPosition = new Vector33(-Workspace.GetMachine().SizeX / 2f, Workspace.GetMachine().SizeY / 2f, 0f);
            SetSkippedCount(0);
            for (int index = 0; index < shapes.Count; index++)
            {
                DrawHub.WriteDebug(string.Concat(StringTable.lkx(-1394798242), index.ToString(), StringTable.lkx(-1394798283)));
                bool placed = PlaceShape(shapes[index], index);
                // KeepRunning is the keep-running flag. Checking it right after PlaceShape stops the run
                // without parking or reporting the current shape.
                if (!KeepRunning) break;
                if (!placed)
                {
                    SetSkippedCount(GetSkippedCount() + 1);
                    // Only models are looked up here, so a linked copy that cannot be placed is
                    // counted but not parked.
                    StlModel stl = Workspace.Stls.Where(x => x.GetId() == shapes[index].GetShapeId()).FirstOrDefault();
                    if (stl != null)
                    {
                        BoundingBox2 box = stl.GetWorldBoundingBoxInclSupports();
                        float width = box.GetSize().X;
                        stl.OnActivate(0u);
                        // Shifts the model so its box minimum, supports included, lands on
                        // parkPosition; OnActivate and OnDeactivate bracket the move.
                        stl.Transform(parkPosition - box.GetMin());
                        stl.OnDeactivate(0u);
                        // Next park slot: with width 20 and draw3DBlock 1, the slot moves 22
                        // further along X.
                        parkPosition += new Vector33(width + draw3DBlock * 2f, 0f, 0f);
                    }
                }
                // Progress is reported for every shape, whether it was placed or skipped.
                Progress.Invoke(ResourceStrings.NestingParts(), index, shapes.Count, shapes[index].GetLabel());
            }
            // A stop leaves all remaining levels untouched but still runs the cleanup below.
            if (!KeepRunning) break;
        }
        Workspace.RecordsTransformChanges = false;
        Workspace.RebuildScene();
        // Clears the flag and signals completion with false and null, whether or not the run was
        // stopped.
        KeepRunning = false;
        Finished.Invoke(false, null);
    }

    /// <summary>
    /// Builds the plate polygon from the camera state. Left and Top give the corner through
    /// SetThickness and SetOpacity, and Width and Height give the size.
    /// </summary>
    private Polygon CreatePlateShape()
    {
        Polygon plate = new Polygon(SKColors.Green);
        plate.SetHeight(Workspace.GetCameraState().Height);
        plate.SetWidth(Workspace.GetCameraState().Width);
        plate.SetThickness(Workspace.GetCameraState().Left);
        plate.SetOpacity(Workspace.GetCameraState().Top);
        plate.SetShapeId(Guid.NewGuid());
        // SetOffset receives the plate area, the same measure the part shapes use.
        plate.SetOffset(plate.GetHeight() * plate.GetWidth());
        plate.SetLabel(StringTable.lkx(-1394798279));
        plate.SetPoints(new List<Point2D>());
        // Five points go around the rectangle, counter-clockwise in a y-up frame. They start at
        // the midpoint of the right edge and end on the bottom-right corner.
        plate.GetPoints().Add(new Point2D(plate.GetThickness() + plate.GetWidth(), plate.GetOpacity() + plate.GetHeight() / 2d));
        plate.GetPoints().Add(new Point2D(plate.GetThickness() + plate.GetWidth(), plate.GetOpacity() + plate.GetHeight()));
        plate.GetPoints().Add(new Point2D((double)plate.GetThickness(), plate.GetOpacity() + plate.GetHeight()));
        plate.GetPoints().Add(new Point2D((double)plate.GetThickness(), (double)plate.GetOpacity()));
        plate.GetPoints().Add(new Point2D(plate.GetThickness() + plate.GetWidth(), (double)plate.GetOpacity()));
        plate.RebuildEdges();
        return plate;
    }

    /// <summary>
    /// Creates one Polygon per selected default-state model at this level, and one per linked copy
    /// whose GetScale equals the level. Each carries its grown box, its area in SetOffset, its box
    /// minimum Z in SetTolerance and a simplified footprint.
    /// </summary>
    private List<Polygon> BuildShapes(float height)
    {
        List<SKColor> colors = new List<SKColor>
        {
            SKColors.Orange,
            SKColors.Purple,
            SKColors.Brown,
            SKColors.Red,
            SKColors.Blue,
            SKColors.Yellow,
            SKColors.Green,
            SKColors.Gray
        };
        // Index into the eight colors, shared by models and copies and wrapped back to 0 after the
        // last color.
        int colorIndex = 0;
        List<Polygon> shapes = new List<Polygon>();

        foreach (StlModel stl in Workspace.Stls.Where(x => x.IsInSelection() && x.GetStandingLevel() == height).Where(x => x.GetPartState() == default(PartState)))
        {
            // When specialId is set, only models whose id it lists become shapes.
            if (specialId != null && !specialId.Contains(stl.GetId()))
            {
                continue;
            }
            BoundingBox2 box = stl.GetWorldBoundingBoxInclSupports();
            Polygon shape = new Polygon(colors[colorIndex]);
            // The box grows by draw3DBlock on every side: a 10 by 4 box with draw3DBlock 1 becomes
            // 12 by 6, with area 72.
            shape.SetHeight(box.GetMax().Y - box.GetMin().Y + 2f * draw3DBlock);
            shape.SetWidth(box.GetMax().X - box.GetMin().X + 2f * draw3DBlock);
            shape.SetThickness(box.GetMin().X - draw3DBlock);
            shape.SetOpacity(box.GetMin().Y - draw3DBlock);
            shape.SetShapeId(stl.GetId());
            shape.SetTolerance(box.GetMin().Z);
            shape.SetOffset(shape.GetHeight() * shape.GetWidth());
            shape.SetLabel(stl.GetObjectName());
            shapes.Add(shape);

            bool isOpen = false;
            // The ojg flag is raised only around the footprint call when mouldRing is set.
            if (mouldRing)
            {
                Workspace.ojg = true;
            }
            List<Vector2> outline = stl.GetFootprintOutline(out isOpen, false, 100);
            // Drops a repeated closing point so the outline holds each vertex once.
            if (outline[0] == outline[outline.Count - 1])
            {
                outline.RemoveAt(0);
            }
            if (mouldRing)
            {
                Workspace.ojg = false;
            }
            // Inflates by the clearance, then reduces points in three stages. SimplifyByHalves
            // uses draw3DBlock/3, the distance filter a tenth of that, and the angle filter 5.
            // With draw3DBlock 1 these are about 0.333 and 0.0333.
            List<Vector2> expanded = Geometry2.InflatePolygon(outline, draw3DBlock);
            float step = draw3DBlock / 3f;
            List<Vector2> simplified = new List<Vector2>();
            PolylineTools.SimplifyByHalves(expanded, draw3DBlock / 3f, simplified);
            List<Vector2> thinned = PolylineTools.ThinByAngle(PolylineTools.ThinByDistance(simplified, step / 10f), 5f);
            shape.SetPoints(thinned.Select(p => new Point2D(p.X, (double)p.Y)).ToList());
            shape.RebuildEdges();
            // The origin is the center before any move; PlaceShape uses it as the rotation pivot
            // and as the start of the translation.
            shape.SetOrigin(shape.GetCenter());
            DrawHub.WriteDebug(StringTable.lkx(-1394798289) + colorIndex.ToString() + StringTable.lkx(-1394798317) + shape.GetPoints().Count.ToString());
            colorIndex++;
            if (colorIndex == colors.Count)
            {
                colorIndex = 0;
            }
        }

        if (fLinkedCopies == null)
        {
            fLinkedCopies = Workspace.LinkedCopies.Where(x => x.IsInSelection()).ToList();
        }
        // Linked copies are matched to the level through GetScale.
        foreach (FLinkedCopy link in fLinkedCopies.Where(x => x.GetScale() == height))
        {
            BoundingBox2 pBox = link.GetBoundingBox();
            Polygon shape = new Polygon(colors[colorIndex]);
            shape.SetHeight(pBox.GetMax().Y - pBox.GetMin().Y + 2f * draw3DBlock);
            shape.SetWidth(pBox.GetMax().X - pBox.GetMin().X + 2f * draw3DBlock);
            shape.SetThickness(pBox.GetMin().X - draw3DBlock);
            shape.SetOpacity(pBox.GetMin().Y - draw3DBlock);
            shape.SetShapeId(link.GetId());
            shape.SetTolerance(pBox.GetMin().Z);
            shape.SetOffset(shape.GetHeight() * shape.GetWidth());
            shape.SetLabel(link.GetObjectName());
            // IsClosed marks the shape as a linked copy; Run and PlaceShape branch on it.
            shape.IsClosed = true;
            shapes.Add(shape);

            bool isOpen = false;
            if (mouldRing)
            {
                Workspace.ojg = true;
            }
            StlModel source = Workspace.Stls.FirstOrDefault(x => x.GetId().Equals(link.GetObjectId()));
            if (source != null)
            {
                List<Vector2> outline = source.GetFootprintOutline(out isOpen, false, 100);
                // The source footprint is moved from the source box center to the link position,
                // so the copy's outline sits where the copy stands.
                Vector2 shift = link.GetPosition().Xy() - source.GetWorldBoundingBoxInclSupports().GetCenter().Xy();
                for (int i = 0; i < outline.Count; i++)
                {
                    outline[i] = outline[i] + shift;
                }
                if (outline[0] == outline[outline.Count - 1])
                {
                    outline.RemoveAt(0);
                }
                if (mouldRing)
                {
                    Workspace.ojg = false;
                }
                List<Vector2> expanded = Geometry2.InflatePolygon(outline, draw3DBlock);
                float step = draw3DBlock / 3f;
                List<Vector2> simplified = new List<Vector2>();
                PolylineTools.SimplifyByHalves(expanded, draw3DBlock / 3f, simplified);
                List<Vector2> thinned = PolylineTools.ThinByAngle(PolylineTools.ThinByDistance(simplified, step / 10f), 5f);
                shape.SetPoints(thinned.Select(p => new Point2D(p.X, (double)p.Y)).ToList());
                shape.RebuildEdges();
                shape.SetOrigin(shape.GetCenter());
                DrawHub.WriteDebug(StringTable.lkx(-1394794763) + colorIndex.ToString() + StringTable.lkx(-1394798317) + shape.GetPoints().Count.ToString());
                colorIndex++;
                if (colorIndex == colors.Count)
                {
                    colorIndex = 0;
                }
            }
        }
        return shapes;
    }

    /// <summary>
    /// Tries every rotation step against every free region and keeps the closed RoutePlanner with
    /// the lowest ComputeCost. It returns false when none is found or the run is stopped. Otherwise
    /// it moves the shape, cuts it out of freeRegions and applies the same rotation and shift to
    /// the model or linked copy.
    /// </summary>
    private bool PlaceShape(Polygon shape, int index)
    {
        RoutePlanner best = null;
        double bestCost = double.MaxValue;
        double bestAngle = 0d;
        // With lastXYAngle 4 the step is 90 degrees, so a best result at step 2 records bestAngle
        // 180.
        double angleStep = 360d / lastXYAngle;
        if (lastXYAngle > 1)
        {
            shape.Rotate(1d);
        }
        else
        {
            shape.Rotate(0d);
        }

        for (int step = 0; step < lastXYAngle; step++)
        {
            if (!KeepRunning) return false;
            int regionIndex = 0;
            foreach (List<Point2D> region in freeRegions)
            {
                Polygon regionShape = new Polygon(region, true);
                PackedBuffer bridge = regionShape.FindBridge(shape.GetPoints(), step);
                if (bridge != null)
                {
                    RoutePlanner planner = new RoutePlanner(regionShape, shape, bridge, false, step, true, regionIndex);
                    // Only closed planners are candidates. The strict comparison keeps the
                    // earliest step and region on equal cost.
                    if (planner.isClosed)
                    {
                        double cost = planner.ComputeCost();
                        if (cost < bestCost)
                        {
                            best = planner;
                            bestCost = cost;
                            bestAngle = step * angleStep;
                        }
                    }
                }
                regionIndex++;
            }
            shape.Rotate(angleStep);
        }

        if (best == null)
        {
            return false;
        }

        shape.Rotate(bestAngle);
        // Aligns the shape vertex at the planner's Offset index with the point SelectNearest
        // returns.
        Point2D move = best.SelectNearest() - shape.GetPoints()[best.GetOptions().Offset];
        shape.Translate(move);
        // After the alignment, the shape is nudged 0.1 in negative X.
        shape.Translate(new Point2D(-0.1f, 0d));
        freeRegions = Geometry2.SubtractPathFromPolygons(freeRegions, shape.GetPoints(), 1000000);

        List<List<Point2D>> kept = new List<List<Point2D>>();
        foreach (List<Point2D> region in freeRegions)
        {
            // Leftover regions with less area than the smallest shape's box are dropped; with
            // minPourWidth 30, a region of area 25 is only logged.
            double area = Math.Abs(Geometry2.SignedArea(region));
            if (area < minPourWidth)
            {
                DrawHub.WriteDebug(string.Concat(StringTable.lkx(-1394794782), area.ToString(StringTable.lkx(-1394823175))));
            }
            else
            {
                // Survivors are thinned by distance draw3DBlock/3 and by an angle of 2, then
                // simplified at draw3DBlock/2.
                List<Point2D> thinned = PolylineTools.ThinClosedByAngle(PolylineTools.ThinByDistance(region, (double)(draw3DBlock / 3f)), 2f, true);
                List<Point2D> simplified = new List<Point2D>();
                PolylineTools.SimplifyByHalves(thinned, draw3DBlock / 2f, simplified);
                kept.Add(simplified);
            }
        }
        freeRegions = kept;
        DrawHub.WriteDebug(string.Concat(StringTable.lkx(-1394794789), freeRegions.Sum(r => r.Count).ToString(), StringTable.lkx(-1394794806), freeRegions.Count.ToString()));

        // Linked copies and models take the same steps: rotate about the stored origin, then
        // translate to the new center.
        if (shape.IsClosed)
        {
            FLinkedCopy link = Workspace.LinkedCopies.Where(x => x.GetId() == shape.GetShapeId()).FirstOrDefault();
            if (link != null)
            {
                // The pivot is the shape origin stored in BuildShapes, in the XY plane.
                Vector33 origin = new Vector33((float)shape.GetOrigin().X, (float)shape.GetOrigin().Y, 0f);
                if (bestAngle != 0d)
                {
                    link.Move(0f, 0f, (float)bestAngle, origin);
                }
                Point2D center = shape.GetCenter();
                Vector33 target = new Vector33((float)center.X, (float)center.Y, 0f);
                link.Transform(target - origin);
                // When the level differs from the box minimum Z kept in SetTolerance, the copy is
                // moved along Z by that difference.
                if (link.GetScale() != shape.GetTolerance())
                {
                    link.Transform(new Vector33(0f, 0f, link.GetScale() - shape.GetTolerance()));
                }
            }
        }
        else
        {
            StlModel stl = Workspace.Stls.Where(x => x.GetId() == shape.GetShapeId()).FirstOrDefault();
            if (stl != null)
            {
                Vector33 origin = new Vector33((float)shape.GetOrigin().X, (float)shape.GetOrigin().Y, 0f);
                if (bestAngle != 0d)
                {
                    stl.Move(0f, 0f, (float)bestAngle, origin);
                }
                Point2D center = shape.GetCenter();
                Vector33 target = new Vector33((float)center.X, (float)center.Y, 0f);
                stl.Transform(target - origin);
                // Same Z correction for models, using the standing level.
                if (stl.GetStandingLevel() != shape.GetTolerance())
                {
                    stl.Transform(new Vector33(0f, 0f, stl.GetStandingLevel() - shape.GetTolerance()));
                }
            }
        }
        return true;
    }
}
