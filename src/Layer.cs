/*
 * Holds the geometry of one sliced layer and turns it into toolpaths and G-code text. Perimeters
 * come first, as inward offsets of the outline and sub-outlines. Skin is then found against
 * neighbouring slicers, the innermost loop is split into skin and fill, and both are hatched; each
 * step reads what the earlier ones stored. Clipping works on integer paths at a scale of 1000,
 * which must match in both directions. While writing, the current position, the position before
 * it, the last feed, the extrusion total and a time estimate live in static Workspace fields that
 * WriteGCodeMove updates on every move, so moves must be written in path order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ClipperLib;
using SkiaSharp;

internal sealed class Layer
{
    /// <summary>
    /// Outer contour of the layer; BuildPerimeters offsets it together with SubOutlines, and
    /// GetPaths on neighbouring layers reads it.
    /// </summary>
    private List<Point2D> Outline;
    private List<List<Point2D>> SubOutlines;
    /// <summary>
    /// Areas of the innermost perimeter not covered by layers above or below; BuildSkinRegions
    /// appends to it and BuildFillAreas replaces it with its clipped form.
    /// </summary>
    private List<List<Point2D>> Skin;
    /// <summary>
    /// Innermost perimeter area minus the skin, set by BuildFillAreas and hatched by
    /// BuildInfillHatches.
    /// </summary>
    private List<List<Point2D>> FillArea;
    /// <summary>
    /// Ordered hatch segments: a locked segment is written as an extruding G1 move, an unlocked one
    /// as a G0 travel or a smoothed turn.
    /// </summary>
    private List<BoundsState> InfillHatches;
    private List<BoundsState> SkinHatches;
    /// <summary>
    /// One list of closed loops per perimeter; index 0 is the outermost offset and the last index
    /// the innermost, which skin, fill and hatching use.
    /// </summary>
    private List<List<Point2D>>[] PerimeterLoops;
    private float LayerThickness;
    private float ZHeight;
    private int LayerNumber;
    private bool HasSupport;
    /// <summary>
    /// Bounding box of Outline, computed only in the constructor, so SetOutline does not refresh
    /// it; GetPaths uses it to pick overlapping layers.
    /// </summary>
    private SpanBox Region;

    public Layer(List<Point2D> outline, int perimeterCount, float layerThickness, float zHeight, int layerNumber)
    {
        SetOutline(outline);
        SetLayerNumber(layerNumber);
        SetSubOutlines(new List<List<Point2D>>());
        SetSkin(new List<List<Point2D>>());
        SetInfillHatches(new List<BoundsState>());
        SetSkinHatches(new List<BoundsState>());
        SetFillArea(new List<List<Point2D>>());
        // Every perimeter slot starts as an empty list so later code can read Count on any slot;
        // methods that use the innermost loop need perimeterCount of at least 1.
        SetPerimeterLoops(new List<List<Point2D>>[perimeterCount]);
        for (int i = 0; i < perimeterCount; i++)
        {
            GetPerimeterLoops()[i] = new List<List<Point2D>>();
        }
        SetLayerThickness(layerThickness);
        SetZHeight(zHeight);
        SetRegion(Geometry2.ComputeBoundsD(outline, 0d));
    }

    public List<Point2D> GetOutline()
    {
        return Outline;
    }

    public void SetOutline(List<Point2D> value)
    {
        Outline = value;
    }

    public List<List<Point2D>> GetSubOutlines()
    {
        return SubOutlines;
    }

    public void SetSubOutlines(List<List<Point2D>> value)
    {
        SubOutlines = value;
    }

    public List<List<Point2D>> GetSkin()
    {
        return Skin;
    }

    public void SetSkin(List<List<Point2D>> value)
    {
        Skin = value;
    }

    public List<List<Point2D>> GetFillArea()
    {
        return FillArea;
    }

    public void SetFillArea(List<List<Point2D>> value)
    {
        FillArea = value;
    }

    public List<BoundsState> GetInfillHatches()
    {
        return InfillHatches;
    }

    public void SetInfillHatches(List<BoundsState> value)
    {
        InfillHatches = value;
    }

    public List<BoundsState> GetSkinHatches()
    {
        return SkinHatches;
    }

    public void SetSkinHatches(List<BoundsState> value)
    {
        SkinHatches = value;
    }

    /// <summary>
    /// Returns the array itself, so writes through it, as BuildPerimeters makes, change this layer.
    /// </summary>
    public List<List<Point2D>>[] GetPerimeterLoops()
    {
        return PerimeterLoops;
    }

    public void SetPerimeterLoops(List<List<Point2D>>[] value)
    {
        PerimeterLoops = value;
    }

    public float GetLayerThickness()
    {
        return LayerThickness;
    }

    public void SetLayerThickness(float value)
    {
        LayerThickness = value;
    }

    public float GetZHeight()
    {
        return ZHeight;
    }

    public void SetZHeight(float value)
    {
        ZHeight = value;
    }

    private int GetLayerNumber()
    {
        return LayerNumber;
    }

    private void SetLayerNumber(int value)
    {
        LayerNumber = value;
    }

    public bool GetHasSupport()
    {
        return HasSupport;
    }

    public void SetHasSupport(bool value)
    {
        HasSupport = value;
    }

    public SpanBox GetRegion()
    {
        return Region;
    }

    public void SetRegion(SpanBox value)
    {
        Region = value;
    }

    /// <summary>
    /// Each perimeter is an inward offset of the previous one, so offsets add up: with thickness
    /// 0.1 and no compensation, loops sit 0.05, 0.15 and 0.25 inside the outline. isXY0 lets the
    /// profile's XYCompensation shift only the first loop.
    /// </summary>
    public void BuildPerimeters(bool isXY0)
    {
        // Outline and sub-outlines are offset together as one set of paths.
        List<List<Point2D>> all = new List<List<Point2D>> { GetOutline() };
        all.AddRange(GetSubOutlines());

        // Coordinates are scaled by 1000 to integers; the same factor is passed to the offset and
        // the back-conversion.
        List<List<IntPoint>> ioPaths = Geometry2.ToIntPaths(all, 1000);
        int scaleFactor = 1000;

        for (int i = 0; i < GetPerimeterLoops().Length; i++)
        {
            // Once an offset makes all paths vanish, deeper slots keep their current contents,
            // which after construction are empty lists.
            if (ioPaths.Count == 0)
            {
                return;
            }

            // Each later loop moves a full layer thickness further in; the first moves only half a
            // thickness.
            float offset = -GetLayerThickness();

            if (i == 0)
            {
                offset /= 2f;
                if (isXY0 && Workspace.GetPrintProfile().XYCompensation != 0f)
                {
                    offset += Workspace.GetPrintProfile().XYCompensation;
                }
            }

            ioPaths = Geometry2.OffsetPathsScaled(ioPaths, offset, scaleFactor);
            List<List<Point2D>> shells = Geometry2.FromIntPaths(ioPaths, scaleFactor);

            // The slot is replaced, not appended to, so calling BuildPerimeters again rebuilds the
            // loops.
            GetPerimeterLoops()[i] = new List<List<Point2D>>();

            foreach (List<Point2D> shell in shells)
            {
                List<Point2D> shellCopy = shell;
                // Only inner loops are simplified, and only when CurveReductionEpsilon is
                // positive; the outermost loop keeps every offset vertex.
                if (i > 0 && Workspace.GetPrintProfile().CurveReductionEpsilon > 0f)
                {
                    List<Point2D> temp = new List<Point2D>();
                    PolylineTools.SimplifyByHalves(shell, Workspace.GetPrintProfile().CurveReductionEpsilon, temp);
                    shellCopy = temp;
                }
                GetPerimeterLoops()[i].Add(shellCopy);
            }
        }
    }

    /// <summary>
    /// Collects integer paths at scale 1000 for the outline and sub-outlines of each layer in
    /// slicer whose Region passes Overlaps with this layer's Region, skipping layers with empty
    /// outlines; BuildSkinRegions subtracts the result from the innermost loop.
    /// </summary>
    private List<List<IntPoint>> GetPaths(LayerSlicer slicer)
    {
        List<List<IntPoint>> result = new List<List<IntPoint>>();
        List<Layer> layers = slicer.GetLayers().Where(x => x.GetRegion().Overlaps(GetRegion(), GetLayerNumber())).ToList();

        foreach (Layer layer in layers.Where(x => x.GetOutline().Count > 0))
        {
            List<IntPoint> outline = Geometry2.ToIntPath(layer.GetOutline(), 1000);
            result.Add(outline);
            foreach (List<Point2D> inner in layer.GetSubOutlines())
            {
                result.Add(Geometry2.ToIntPath(inner, 1000));
            }
        }
        return result;
    }

    /// <summary>
    /// Marks as skin the parts of the innermost perimeter area not covered by the layers from below
    /// or from above. The two uncovered sets are appended separately, so they can overlap and Skin
    /// grows on each call; BuildFillAreas later unions and clips them.
    /// </summary>
    public void BuildSkinRegions(LayerSlicer below, LayerSlicer above)
    {
        // Needs BuildPerimeters first; with no innermost loop there is nothing to classify.
        if (GetPerimeterLoops()[GetPerimeterLoops().Length - 1].Count == 0)
        {
            return;
        }

        List<List<IntPoint>> innerPaths = Geometry2.ToIntPaths(GetPerimeterLoops()[GetPerimeterLoops().Length - 1], 1000);

        List<List<IntPoint>> ioPaths = GetPaths(below);
        List<List<IntPoint>> ioPaths2 = GetPaths(above);

        List<List<IntPoint>> uncoveredBelow = Geometry2.DifferencePaths(innerPaths, ioPaths);
        List<List<IntPoint>> uncoveredAbove = Geometry2.DifferencePaths(innerPaths, ioPaths2);

        // Parts are added only when their total area is positive, so full coverage adds nothing.
        if (Geometry2.TotalPolygonArea(uncoveredAbove) > 0d)
        {
            GetSkin().AddRange(Geometry2.FromIntPaths(uncoveredAbove, 1000));
        }
        if (Geometry2.TotalPolygonArea(uncoveredBelow) > 0d)
        {
            GetSkin().AddRange(Geometry2.FromIntPaths(uncoveredBelow, 1000));
        }
    }

    /// <summary>
    /// Splits the innermost perimeter area into fill (innermost minus the unioned skin) and skin
    /// (innermost minus that fill, i.e. the skin lying inside the innermost loop). Both lists are
    /// replaced, so skin reaching past the innermost loop is dropped by the second difference.
    /// </summary>
    public void BuildFillAreas()
    {
        List<List<IntPoint>> skinPaths = Geometry2.UnionPaths(Geometry2.ToIntPaths(GetSkin(), 1000));
        // Returns before changing Skin or FillArea, leaving the raw skin from BuildSkinRegions in
        // place.
        if (GetPerimeterLoops()[GetPerimeterLoops().Length - 1].Count == 0)
        {
            return;
        }
        List<List<IntPoint>> fillPaths = Geometry2.DifferencePaths(Geometry2.ToIntPaths(GetPerimeterLoops()[GetPerimeterLoops().Length - 1], 1000), skinPaths);
        List<List<IntPoint>> skinClippedPaths = Geometry2.DifferencePaths(Geometry2.ToIntPaths(GetPerimeterLoops()[GetPerimeterLoops().Length - 1], 1000), fillPaths);

        SetFillArea(Geometry2.FromIntPaths(fillPaths, 1000));
        SetSkin(Geometry2.FromIntPaths(skinClippedPaths, 1000));
    }

    /// <summary>
    /// With skin present only FillArea is hatched, so infill does not cross skin; without skin the
    /// whole innermost loop is hatched. Both use the SLAInfillPct density.
    /// </summary>
    public void BuildInfillHatches()
    {
        if (GetSkin().Count > 0)
        {
            // A layer that is all skin has an empty FillArea and gets no infill hatches.
            if (GetPerimeterLoops()[GetPerimeterLoops().Length - 1].Count == 0 || GetFillArea().Count == 0)
            {
                return;
            }

            SetInfillHatches(CreateHatches(GetFillArea(), Workspace.GetPrintProfile().SLAInfillPct));
            return;
        }

        if (GetPerimeterLoops()[GetPerimeterLoops().Length - 1].Count == 0)
        {
            return;
        }

        SetInfillHatches(CreateHatches(GetPerimeterLoops()[GetPerimeterLoops().Length - 1], Workspace.GetPrintProfile().SLAInfillPct));
    }

    /// <summary>
    /// Hatches the skin with the separate SLAInfillPctTopBottomSkin density; WriteGCode writes
    /// these after the infill hatches.
    /// </summary>
    public void BuildSkinHatches()
    {
        if (GetSkin().Count == 0)
        {
            return;
        }

        SetSkinHatches(CreateHatches(GetSkin(), Workspace.GetPrintProfile().SLAInfillPctTopBottomSkin));
    }

    /// <summary>
    /// Turns polygons into an ordered segment list for a serpentine fill: locked segments are
    /// extrusion lines, unlocked ones are moves between them. Each counter-clockwise shape is
    /// hatched together with the clockwise shapes inside it as holes, on columns spaced
    /// LayerThickness × 100 / infillPct apart, at 45° on odd layers and −45° on even ones.
    /// </summary>
    public List<BoundsState> CreateHatches(List<List<Point2D>> shapes, float infillPct)
    {
        List<List<Point2D>> closedShapes = new List<List<Point2D>>();
        List<List<Point2D>> openShapes = new List<List<Point2D>>();
        List<BoundsState> result = new List<BoundsState>();

        foreach (List<Point2D> shape in shapes)
        {
            // Shapes with fewer than three points cannot enclose area and are dropped.
            if (shape.Count < 3)
            {
                continue;
            }

            // Winding decides the role: counter-clockwise shapes are boundaries, the rest are
            // treated as holes.
            if (Geometry2.IsCounterClockwise(shape))
            {
                closedShapes.Add(shape);
            }
            else
            {
                openShapes.Add(shape);
            }
        }

        foreach (List<Point2D> closedShape in closedShapes)
        {
            List<List<Point2D>> openShapeHoles = new List<List<Point2D>>();

            foreach (List<Point2D> openShape in openShapes)
            {
                // A hole is considered only if its first point lies inside this boundary ('i').
                if (Geometry2.ClassifyPointAgainstEdges(closedShape, openShape[0]) != 'i')
                {
                    continue;
                }
                bool isHole = false;
                foreach (List<Point2D> otherClosedShape in closedShapes)
                {
                    // If another boundary nested inside this one contains the hole's second point,
                    // the hole belongs to that inner boundary and is skipped here.
                    if (otherClosedShape != closedShape && Geometry2.ClassifyPointAgainstEdges(otherClosedShape, openShape[1]) == 'i' && Geometry2.ClassifyPointAgainstEdges(closedShape, otherClosedShape[0]) == 'i')
                    {
                        isHole = true;
                    }
                }
                if (!isHole)
                {
                    openShapeHoles.Add(openShape);
                }
            }

            // Example: thickness 0.1 and 20% infill give a spacing of 0.1 × 5 = 0.5; 100% gives
            // 0.1.
            double hatchPnt = GetLayerThickness() * (100f / infillPct);
            double hatchAngle = 45d;

            // Alternating the angle by layer parity makes hatches of adjacent layers cross.
            if (GetLayerNumber() % 2 == 0)
            {
                hatchAngle = -45d;
            }
            List<Point2D> layerInfillPaths = Geometry2.MultiplyIntPoints(closedShape, hatchAngle);
            Quad hBounds = Geometry2.ComputeBoundingQuad(layerInfillPaths, 0d, 0.5 * hatchPnt);

            Point2D dir = (hBounds.Fourth - hBounds.First).Normalized();
            Point2D span = hBounds.Second - hBounds.First;
            // Column count is the First-to-Second length of the quad divided by the spacing,
            // truncated: a length of 10.2 with spacing 0.5 gives 20.
            int steps = (int)(span.Length() / hatchPnt);

            // Segment starts and ends are shifted by this vector with opposite signs, so each
            // extruded segment's end and the unlocked gap segment after it share the same shifted
            // point, and likewise the gap's end and the next extrusion's start.
            Point2D overlapVector = dir * -1d * Workspace.GetPrintProfile().SLAWallOverlap;

            // True only when earlier boundaries already produced segments, so this boundary's
            // first line gets a travel from the previous segment's end.
            bool isFirst = result.Count > 0;

            double startX = hBounds.First.X;
            List<List<Point2D>> vert = new List<List<Point2D>>();
            // One bucket per column plus one; CollectGridCrossings fills them from the boundary
            // and then from each hole, starting at startX with the hatch spacing.
            for (int dashStep = 0; dashStep < steps + 1; dashStep++)
            {
                vert.Add(new List<Point2D>());
            }

            vert = PolylineTools.CollectGridCrossings(layerInfillPaths, startX, hatchPnt, vert);

            foreach (List<Point2D> openShapeHole in openShapeHoles)
            {
                vert = PolylineTools.CollectGridCrossings(Geometry2.MultiplyIntPoints(openShapeHole, hatchAngle), startX, hatchPnt, vert);
            }

            // Only the first steps buckets become segments. Odd columns are sorted in reverse and
            // stepSign flips, so the path snakes up one column and down the next.
            for (int step = 0; step < steps; step++)
            {
                List<Point2D> verticals = vert[step].OrderBy(x => x.Y).ToList();
                int stepSign = 1;
                if (step % 2 != 0)
                {
                    verticals = verticals.OrderByDescending(x => x.Y).ToList();
                    stepSign = -1;
                }

                // Crossings pair up along a column: 0–1 lies in material and is locked, 1–2
                // crosses a hole and is unlocked, 2–3 locked, and so on; a column with one
                // crossing gives nothing.
                if (verticals.Count > 1)
                {
                    for (int lineNum = 0; lineNum < verticals.Count - 1; lineNum++)
                    {
                        bool isStuth = true;
                        int stuSign = 1;

                        if (lineNum % 2 != 0)
                        {
                            isStuth = false;
                            stuSign = -1;
                        }

                        // Points are shifted by the overlap, then turned back by −hatchAngle into
                        // layer coordinates.
                        Point2D lineStartPoint = PointConverter.Rotate(verticals[lineNum] + (double)(stepSign * stuSign) * overlapVector, -hatchAngle);
                        Point2D lineEndPoint = PointConverter.Rotate(verticals[lineNum + 1] + (double)(stepSign * -stuSign) * overlapVector, -hatchAngle);

                        if (isFirst)
                        {
                            isFirst = false;
                            BoundsState travel = new BoundsState();
                            travel.SetLocked(false);
                            travel.SetMin(result.Last().GetMax());
                            travel.SetMax(lineStartPoint);
                            travel.SetTolerance(hatchPnt);
                            result.Add(travel);
                        }

                        // Each column's first segment is preceded by an unlocked travel from where
                        // the previous segment ended.
                        if (lineNum == 0 && result.Count > 0)
                        {
                            BoundsState travel = new BoundsState();
                            travel.SetLocked(false);
                            travel.SetMin(result.Last().GetMax());
                            travel.SetMax(lineStartPoint);
                            travel.SetTolerance(hatchPnt);
                            result.Add(travel);
                        }

                        BoundsState line = new BoundsState();
                        line.SetLocked(isStuth);
                        line.SetMin(lineStartPoint);
                        line.SetMax(lineEndPoint);
                        line.SetTolerance(hatchPnt);
                        result.Add(line);
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first vertex of the first loop in the first non-empty perimeter slot, or the
    /// origin when the layer has no loops.
    /// </summary>
    public Point2D GetStartPoint()
    {
        for (int i = 0; i < GetPerimeterLoops().Length; i++)
        {
            if (GetPerimeterLoops()[i].Count > 0)
            {
                return GetPerimeterLoops()[i].First().First();
            }
        }
        return Point2D.Origin;
    }

    /// <summary>
    /// Writes perimeters, then infill hatches, then skin hatches. Loops from all perimeter slots
    /// are pooled and ordered greedily: the first loop starts at its first vertex, and each later
    /// pick is the remaining loop with the vertex nearest the current position, rotated to start
    /// there.
    /// </summary>
    public void WriteGCode(StreamWriter s)
    {
        List<List<Point2D>> allShells = new List<List<Point2D>>();
        for (int shellInd = 0; shellInd < GetPerimeterLoops().Length; shellInd++)
        {
            if (GetPerimeterLoops()[shellInd].Count > 0)
            {
                allShells.AddRange(GetPerimeterLoops()[shellInd]);
            }
        }

        s.WriteLine(";LAYER_INFILL_START");
        bool isFirstPP = true;

        Point2D p = Point2D.Origin;
        while (allShells.Count > 0)
        {
            List<Point2D> firstShell = allShells.First();
            int firstIndOfShell = 0;
            double minDist = double.MaxValue;
            if (!isFirstPP)
            {
                // Every vertex of every remaining loop is checked for each pick, so the cost grows
                // with loops times vertices.
                foreach (List<Point2D> shell in allShells)
                {
                    for (int pInd = 0; pInd < shell.Count; pInd++)
                    {
                        double curneDist = (shell[pInd] - p).Length();
                        if (curneDist < minDist)
                        {
                            minDist = curneDist;
                            firstShell = shell;
                            firstIndOfShell = pInd;
                        }
                    }
                }
            }

            allShells.Remove(firstShell);
            // Each loop is written closed and ends at its start vertex, so p is also the position
            // the next search measures from.
            p = firstShell[firstIndOfShell];

            List<Point2D> firstShellSorted;
            if (firstShell.Count != 0)
            {
                firstShellSorted = new List<Point2D>();

                for (int i = 0; i < firstShell.Count; i++)
                {
                    // Rotates the loop to begin at the chosen vertex, wrapping the index: with 5
                    // points and start 3 the order is 3, 4, 0, 1, 2.
                    int indd = i + firstIndOfShell;
                    if (indd > firstShell.Count - 1)
                    {
                        indd -= firstShell.Count;
                    }
                    firstShellSorted.Add(firstShell[indd]);
                }

                firstShell = firstShellSorted;

                for (int j = 0; j < firstShell.Count; j++)
                {
                    Point2D ppath = firstShell[j];
                    if (j == 0)
                    {
                        // The layer's first loop is reached with a travel at Workspace.angleStep;
                        // later loops get corner smoothing and a travel at maxAngle.
                        if (isFirstPP)
                        {
                            WriteGCodeMove(s, ppath, false, Workspace.angleStep);
                            isFirstPP = false;
                        }
                        else
                        {
                            // ActiveAxis and DefaultAxis are the two latest positions written by
                            // WriteGCodeMove, used as the previous point and the corner.
                            WriteCornerSmoothing(s, Workspace.ActiveAxis, Workspace.DefaultAxis, ppath);
                            WriteGCodeMove(s, ppath, false, Workspace.maxAngle);
                        }
                    }
                    else
                    {
                        WriteCornerSmoothing(s, Workspace.ActiveAxis, Workspace.DefaultAxis, ppath);
                        WriteGCodeMove(s, ppath, true, Workspace.maxAngle);
                    }
                }

                // Closing move back to the start vertex, extruding.
                WriteCornerSmoothing(s, Workspace.ActiveAxis, Workspace.DefaultAxis, firstShell.First());
                WriteGCodeMove(s, firstShell.First(), true, Workspace.maxAngle);
            }
        }

        if (GetInfillHatches().Count > 0)
        {
            s.WriteLine(";LAYER_SOLIDINFILL_START");
            for (int j = 0; j < GetInfillHatches().Count; j++)
            {
                BoundsState l = GetInfillHatches()[j];
                if (j == 0)
                {
                    WriteGCodeMove(s, l.GetMin(), false, Workspace.maxAngle);
                }
                // Locked segments, and all segments when SLAHatchSmoothing is off, are written
                // directly; an unlocked segment with a successor goes through WriteSmoothedHatch,
                // which looks ahead at the next segment.
                if (l.GetLocked() || !Workspace.GetPrintProfile().SLAHatchSmoothing)
                {
                    WriteGCodeMove(s, l.GetMax(), l.GetLocked(), Workspace.maxAngle);
                }
                else if (GetInfillHatches().Count > j + 1)
                {
                    WriteSmoothedHatch(s, l, GetInfillHatches()[j + 1]);
                }
                else
                {
                    WriteGCodeMove(s, l.GetMax(), l.GetLocked(), Workspace.maxAngle);
                }
            }
        }

        if (GetSkinHatches().Count > 0)
        {
            // Skin hatches use the same marker text and the same writing rules as infill hatches.
            s.WriteLine(";LAYER_SOLIDINFILL_START");
            for (int j = 0; j < GetSkinHatches().Count; j++)
            {
                BoundsState l = GetSkinHatches()[j];
                if (j == 0)
                {
                    WriteGCodeMove(s, l.GetMin(), false, Workspace.maxAngle);
                }
                if (l.GetLocked() || !Workspace.GetPrintProfile().SLAHatchSmoothing)
                {
                    WriteGCodeMove(s, l.GetMax(), l.GetLocked(), Workspace.maxAngle);
                }
                else if (GetSkinHatches().Count > j + 1)
                {
                    WriteSmoothedHatch(s, l, GetSkinHatches()[j + 1]);
                }
                else
                {
                    WriteGCodeMove(s, l.GetMax(), l.GetLocked(), Workspace.maxAngle);
                }
            }
        }
    }

    /// <summary>
    /// When SLACornerSmoothing is on and the angle at corner between the directions to previous and
    /// to next is under 120° and over 1°, writes a loop of travel moves on the far side of the
    /// corner and returns to it. Every added move is non-extruding.
    /// </summary>
    public void WriteCornerSmoothing(StreamWriter s, Point2D previous, Point2D corner, Point2D next)
    {
        if (!Workspace.GetPrintProfile().SLACornerSmoothing)
            return;

        Point2D toPrevious = (previous - corner).Normalized();
        Point2D toNext = (next - corner).Normalized();
        float angle = MathHelper.AngleBetween(toPrevious, toNext);

        if (angle < 120f)
        {
            if (angle > 1f)
            {
                bool innerLine = Geometry2.IsLeftOf(previous, corner, next);
                float cx = 1f;
                // cx picks the rotation direction from the side on which next lies relative to
                // previous and corner.
                if (innerLine)
                    cx = -1f;

                // beamR = 2.5 × thickness / sin(angle/2) and posD = beamR × cos(angle/2);
                // thickness 0.1 at 90° gives beamR ≈ 0.354 and posD = 0.25.
                float beamR = GetLayerThickness() * 2.5f / (float)Math.Sin(MathHelper.DegreesToRadians * (angle / 2f));
                float posD = beamR * (float)Math.Cos(MathHelper.DegreesToRadians * (angle / 2f));
                // Dx lies posD past the corner along the incoming direction; center lies beamR
                // from the corner, opposite the bisector of the two directions.
                Point2D Dx = corner - (double)posD * toPrevious;

                float revAngle = 180f + angle;
                // The arc sweeps 180° + angle in equal steps of at most 36°: at 90° that is 270°
                // in 8 steps of 33.75°.
                int steps = (int)(revAngle / 36f) + 1;

                float xAngle = revAngle / steps;

                Point2D normal = (toPrevious + toNext).Normalized();

                Point2D center = corner - normal * (double)beamR;

                WriteGCodeMove(s, Dx, false, Workspace.maxAngle);

                Point2D realPnt = Dx - center;
                for (int i = 0; i < steps; i++)
                {
                    realPnt = PointConverter.Rotate(realPnt, xAngle * cx);
                    Point2D pnt = realPnt + center;
                    WriteGCodeMove(s, pnt, false, Workspace.maxAngle);
                }
                // Ending at the corner leaves DefaultAxis there, so the caller's next move starts
                // from the corner.
                WriteGCodeMove(s, corner, false, Workspace.maxAngle);
            }
        }
    }

    /// <summary>
    /// Writes an unlocked hatch segment id, using the following segment i to detect a reversal. If
    /// the direction from id's end to i's end turns more than 170° from the last written move, the
    /// segment becomes a five-step semicircle of travel moves; otherwise it is one move.
    /// </summary>
    public void WriteSmoothedHatch(StreamWriter s, BoundsState id, BoundsState i)
    {
        double zVal = 0d;
        // c is the direction of the last written move, from ActiveAxis to DefaultAxis.
        Point2D c = Workspace.DefaultAxis - Workspace.ActiveAxis;
        Point2D nextDir = i.GetMax() - id.GetMax();

        if (MathHelper.AngleBetween(c, nextDir) > 170f)
        {
            Point2D pS = id.GetMax() - id.GetMin();

            float a1 = MathHelper.AngleBetween(pS, c);

            // zVal is what remains of the segment length after removing the tolerance (the hatch
            // spacing); a segment of 0.5 with spacing 0.3 gives zVal 0.4, and one no longer than
            // the spacing gives 0.
            if (pS.LengthSquared() - id.GetTolerance() * id.GetTolerance() > 1e-06)
            {
                zVal = Math.Sqrt(pS.LengthSquared() - id.GetTolerance() * id.GetTolerance());
            }

            Point2D l = id.GetMin();
            Point2D r = id.GetMax() + c.Normalized() * zVal;
            bool drawAngle = true;

            // When the segment runs within 90° of the last move, the arc starts zVal ahead of its
            // start, reached by a travel, and no final move to id's end is made; otherwise the arc
            // ends zVal beyond id's end and a move back to that end follows.
            if (a1 <= 90f)
            {
                l = id.GetMin() + c.Normalized() * zVal;
                r = id.GetMax();
                WriteGCodeMove(s, l, false, Workspace.maxAngle);
                drawAngle = false;
            }

            Point2D vert = (r + l) / 2d;
            Point2D vl = l - vert;

            int cx = 1;

            if (Geometry2.IsRightOf(Workspace.ActiveAxis, Workspace.DefaultAxis, id.GetMax()))
            {
                cx = -1;
            }

            int steps = 5;

            for (int step = 0; step < steps; step++)
            {
                // 180 / steps is integer division: 180/5 = 36, so five turns make a half circle
                // around the midpoint of l and r.
                vl = PointConverter.Rotate(vl, 180 / steps * cx);
                Point2D p3d = vl + vert;
                WriteGCodeMove(s, p3d, false, Workspace.maxAngle);
            }

            if (drawAngle)
            {
                WriteGCodeMove(s, id.GetMax(), false, Workspace.maxAngle);
            }
        }
        else
        {
            // From WriteGCode this branch only gets unlocked segments, so it writes a travel.
            WriteGCodeMove(s, id.GetMax(), id.GetLocked(), Workspace.maxAngle);
        }
    }

    /// <summary>
    /// Writes one G0 travel, or a G1 extruding move when e is true, to d, with the F word written
    /// as o × 60. Workspace.minAngle holds the last feed, DefaultAxis the current position and
    /// ActiveAxis the one before; TimeScale sums distance / feed and DefaultCost sums extruded
    /// distance, written as an absolute E value.
    /// </summary>
    public void WriteGCodeMove(StreamWriter s, Point2D d, bool e, float o)
    {
        string t = string.Empty;

        // The ;Height: text with this layer's Z goes on only one move each time
        // Workspace.isCultureSet is set, because the flag is cleared here.
        if (Workspace.isCultureSet && GcodeWriter.HasZMoves)
        {
            string a = ";Height:";
            float d1 = GetZHeight();
            t = a + d1.ToString(GcodeWriter.ZCode);
            Workspace.isCultureSet = false;
        }
        string x = string.Empty;
        // F is written only when the feed changes, and minAngle is updated only when feedrate
        // output is on.
        if (Workspace.minAngle != o && GcodeWriter.HasFeedrate)
        {
            string a2 = "F";
            float o2 = o * 60f;
            x = a2 + o2.ToString(GcodeWriter.FeedCode);
            Workspace.minAngle = o;
        }

        // vD is measured from the previous position, so DefaultAxis must hold where the last move
        // ended.
        double vD = (Workspace.DefaultAxis - d).Length();
        Workspace.TimeScale += vD / Workspace.minAngle;
        // Coordinates are written relative to the printer origin and converted to decimal for
        // formatting.
        decimal xCoord = Convert.ToDecimal(d.X - Workspace.GetPrinter().OriginX);
        decimal yCoord = Convert.ToDecimal(d.Y - Workspace.GetPrinter().OriginY);
        if (e)
        {
            Workspace.DefaultCost += (decimal)vD;

            s.Write("G1");
            s.Write(x);
            s.Write(" X");
            s.Write(xCoord.ToString(GcodeWriter.XCode));
            s.Write(" Y");
            s.Write(yCoord.ToString(GcodeWriter.YCode));
            s.Write(t);
            if (GcodeWriter.HasExtrusion)
            {
                s.Write(" E");
                s.Write(Workspace.DefaultCost.ToString(GcodeWriter.ExtrudeCode));
            }
        }
        else
        {
            s.Write("G0");
            s.Write(x);
            s.Write(" X");
            s.Write(xCoord.ToString(GcodeWriter.XCode));
            s.Write(" Y");
            s.Write(yCoord.ToString(GcodeWriter.YCode));
            s.Write(t);
        }

        s.WriteLine();
        // Shift the position history after the line is written.
        Workspace.ActiveAxis = Workspace.DefaultAxis;
        Workspace.DefaultAxis = d;
    }

    /// <summary>
    /// Runs only with a debugger attached. Draws each perimeter loop closed at this layer's Z,
    /// infill hatches red when unlocked and sky blue when locked, and skin hatches medium purple or
    /// pink the same way.
    /// </summary>
    public void DrawDebug()
    {
        if (!Debugger.IsAttached)
            return;

        for (int loopInd = 0; loopInd < GetPerimeterLoops().Length; loopInd++)
        {
            foreach (List<Point2D> loop in GetPerimeterLoops()[loopInd])
            {
                for (int i = 0; i < loop.Count; i++)
                {
                    // The last vertex links back to vertex 0 to close the loop.
                    int ind = i + 1;
                    if (i == loop.Count - 1)
                        ind = 0;

                    Vector33 point = new Vector33((float)loop[i].X, (float)loop[i].Y, GetZHeight());
                    Vector33 point2 = new Vector33((float)loop[ind].X, (float)loop[ind].Y, GetZHeight());
                    DrawHub.AddLine(new LineSegment2(point, point2, SKColors.Purple, null, 1f, false, false));
                }
            }
        }

        foreach (BoundsState line in GetInfillHatches())
        {
            SKColor color = SKColors.Red;
            if (line.GetLocked())
                color = SKColors.SkyBlue;
            Vector33 point = new Vector33((float)line.GetMin().X, (float)line.GetMin().Y, GetZHeight());
            Vector33 point2 = new Vector33((float)line.GetMax().X, (float)line.GetMax().Y, GetZHeight());
            DrawHub.AddLine(new LineSegment2(point, point2, color, null, 1f, true, false));
        }
        foreach (BoundsState line in GetSkinHatches())
        {
            SKColor color = SKColors.MediumPurple;
            if (line.GetLocked())
                color = SKColors.Pink;
            Vector33 point = new Vector33((float)line.GetMin().X, (float)line.GetMin().Y, GetZHeight());
            Vector33 point2 = new Vector33((float)line.GetMax().X, (float)line.GetMax().Y, GetZHeight());
            DrawHub.AddLine(new LineSegment2(point, point2, color, null, 1f, true, false));
        }
    }

    /// <summary>
    /// Converts an integer path back at scale 1000 and draws it as a closed polygon at this layer's
    /// Z.
    /// </summary>
    public void DrawPolygon(List<IntPoint> intPath)
    {
        List<Point2D> path = Geometry2.FromIntPath(intPath, 1000);
        for (int i = 0; i < path.Count; i++)
        {
            int ind = i + 1;
            if (i == path.Count - 1)
                ind = 0;

            Vector33 point11 = new Vector33((float)path[i].X, (float)path[i].Y, GetZHeight());
            Vector33 point22 = new Vector33((float)path[ind].X, (float)path[ind].Y, GetZHeight());

            DrawHub.AddLine(new LineSegment2(point11, point22, SKColors.Moccasin, null, 4f, false, false));
        }
    }
}
