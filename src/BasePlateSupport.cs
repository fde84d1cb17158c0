/*
 * Builds a flat support plate under an attached model as one triangle mesh, and rebuilds it
 * whenever settings are applied. GenerateBasePlate picks a 2D outline from the plate type, offsets
 * it into an outer edge, a bottom edge and an inner ring, optionally punches a grid of round holes
 * and adds title letters, then triangulates faces between the model's lowest Z and that plus the
 * plate height. If meshing throws, a solid slab around the bounding square is built instead. The
 * model and settings must be set before generation, and ResetStyles must run after it because
 * generation replaces the items.
 */
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.Linq;
using ListSegment = System.Collections.Generic.List<Vector2>;
using Contours = System.Collections.Generic.List<System.Collections.Generic.List<Vector2>>;

/// <summary>
/// Plateforme de support attachée aux supports et au modèle
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportBaseplate)]
internal sealed class BasePlateSupport : AttachableBase, IPropertyHost
{
    /// <summary>
    /// Holds the flag returned by the contour slice; only the Contour_Beta type sets it, and other
    /// types leave the earlier value.
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Property Rdonly
    /// </summary>
    public short PropertyCount => 0;

    /// <summary>
    /// Attach
    /// </summary>
    /// <param name="writer"></param>
    public void Attach(ISettingSetter writer)
    {
        // Base state is written only outside API XML mode, but the count is written in both modes;
        // Detach reads in the same order, so the two methods must stay paired.
        if (!SerializationHelper.IsApiXml) base.Attach(writer);
        SerializationHelper.Write(writer, this.PropertyCount);
    }

    /// <summary>
    /// Detach
    /// </summary>
    /// <param name="reader"></param>
    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsApiXml) base.Detach(reader);
        // Mirrors the count written in Attach and must follow base.Detach to keep the reader
        // aligned.
        SerializationHelper.Read(reader);
    }

    public bool GetEnabled() { return this.enabled; }

    public void SetEnabled(bool value) { this.enabled = value; }

    /// <summary>
    /// Copy
    /// </summary>
    /// <returns></returns>
    public BasePlateSupport(string name, StlModel model, FSupportBasePlateSetting settings)
        : base(name)
    {
        SetModel(model);
        // Without passed settings, a fresh instance from the workspace support profile is used, so
        // generation never runs without settings.
        SetSettings(settings ?? (FSupportBasePlateSetting)Workspace.GetSupportProfile().SupportBasePlateSetting.CreateInstance());
        // Model and settings are set first because GenerateBasePlate reads both; ResetStyles comes
        // after because generation clears and refills the items.
        GenerateBasePlate();
        ResetStyles();
    }

    /// <summary>
    /// For the project reader, which fills the plate in Detach.
    /// </summary>
    public BasePlateSupport()
    {
    }

    public BasePlateSupport CopySupport()
    {
        return (BasePlateSupport)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        var bs = (BasePlateSupport)base.CloneCore();
        // The clone gets settings from CreateInstance on this plate's settings, replacing what
        // base.CloneCore left on it.
        bs.SetSettings(Settings().CreateInstance());
        return bs;
    }

    public override void ResetStyles()
    {
        // Each mesh first has every support flag cleared, then only auto, linear and raft supports
        // turned back on.
        foreach (Mesh2 item in GetItems())
        {
            item.Options.SetAllSupports(false);
            item.Options.SupportAuto = true;
            item.Options.SupportLinear = true;
            item.Options.RaftSupports = true;
        }
    }

    /*!
    * \brief      GenerateBasePlate
    * \return     void
    */
    public void GenerateBasePlate()
    {
        ListSegment contourOriginalModel = new ListSegment();
        var setting = (FSupportBasePlateSetting)Settings();
        var box = Model().GetFullBoundaryBox();
        var lstObj = Model().GetAttachments();
        // When a plate is already attached, it is taken off while the box is measured, so the box
        // comes from the model without the old plate's geometry.
        if (lstObj.Any(t => t is BasePlateSupport))
        {
            var lstObjLv = Model().GetAttachments();
            var obj = (BasePlateSupport)lstObjLv.FirstOrDefault(t => t is BasePlateSupport);
            Model().GetAttachments().Remove(obj);
            // Invalidate runs before the box is re-read so the measurement reflects the removal.
            Model().Invalidate();
            box = Model().GetFullBoundaryBox();
            // Only the first plate found is removed and then put back, leaving the attachment list
            // as it was.
            Model().GetAttachments().Add(obj);
        }
        //first extract contour
        var boxMin = box.GetMin();
        var boxMax = box.GetMax();
        var center = box.GetCenter();
        var sizes = box.GetSize();
        // Used as the slice simplification tolerance: one hundredth of the larger footprint side,
        // e.g. 80 by 50 gives 0.8.
        var maxSize = Math.Max(sizes.X, sizes.Y);
        List<Triangle2> baseGCodes = new List<Triangle2>();
        var support = Model().GetMinZ();
        // Three heights are derived from the model's lowest Z: bottom, mid and top; with min Z 0
        // and Height 2 they are 0, 1 and 2.
        var contour = Model().GetMinZ() + setting.Height / 2f;
        var plate = Model().GetMinZ() + setting.Height;
        ResetAllMaterials();
        // The old mesh is discarded before building, so every path below must add a new one.
        GetItems().Clear();

        if (setting.Type == BasePlateType.Contour_Beta)
        {
            Workspace.IsBusy = true;
            // The busy flag is held while the model is sliced, so StepAnimation and
            // ShouldSkipUpdate return early during the slice; the flag in bBool is stored as the
            // enabled state. A slice that throws clears the flag all the same.
            try
            {
                contourOriginalModel = Model().CreateModelSlice(out var bBool, false, 256);
                SetEnabled(bBool);
            }
            finally
            {
                Workspace.IsBusy = false;
            }
            ListSegment stm3ContourOriginalModel2;
            stm3ContourOriginalModel2 = new ListSegment();
            PolylineTools.SimplifyByHalves(contourOriginalModel, maxSize / 100f, stm3ContourOriginalModel2);
            contourOriginalModel = stm3ContourOriginalModel2;
        }
        else if (setting.Type == BasePlateType.Square)
        {
            contourOriginalModel.Add(new Vector2(boxMin.X, boxMin.Y));
            contourOriginalModel.Add(new Vector2(boxMax.X, boxMin.Y));
            contourOriginalModel.Add(new Vector2(boxMax.X, boxMax.Y));
            contourOriginalModel.Add(new Vector2(boxMin.X, boxMax.Y));
        }
        else if (setting.Type == BasePlateType.BuildPlate)
        {
            // Gives a rectangle centred on the origin; with SizeX 120 and Offset 3 the half width
            // is 60 − 6 = 54 before the later 2 × Offset grow.
            float sizeX = Workspace.GetPrinterProfile().SizeX / 2f - 2f * setting.Offset;
            float sizeY = Workspace.GetPrinterProfile().SizeY / 2f - 2f * setting.Offset;
            contourOriginalModel.Add(new Vector2(-sizeX, -sizeY));
            contourOriginalModel.Add(new Vector2(+sizeX, -sizeY));
            contourOriginalModel.Add(new Vector2(+sizeX, +sizeY));
            contourOriginalModel.Add(new Vector2(-sizeX, +sizeY));
        }
        else if (setting.Type == BasePlateType.Circle)
        {
            // Circle uses the larger half-extent as its radius, while OutsideCircle uses the
            // half-diagonal; half-extents 30 and 40 give 40 and 50.
            var mDim = System.Math.Max(boxMax.X - center.X, boxMax.Y - center.Y);
            contourOriginalModel = Geometry2.genRoundedCylinderContour(center.ToXY(), mDim, 32, true);
        }
        else if (setting.Type == BasePlateType.OutsideCircle)
        {
            var rad = (boxMax - center).ToXY().Length();
            contourOriginalModel = Geometry2.genRoundedCylinderContour(center.ToXY(), rad, 32, true);
        }


        // The extra offset is kept only if it yields more than three points; a throwing or
        // degenerate result leaves the outline unchanged.
        if (setting.ExtraOffset != 0)
        {
            try
            {
                var contourOffsetted = Geometry2.genOffsetedPoly(contourOriginalModel, setting.ExtraOffset);
                if (contourOffsetted.Count > 3)
                {
                    contourOriginalModel = contourOffsetted;
                }
            }
            catch (Exception)
            {

            }
        }
        // With Offset 2, ptContour lies 4 from the outline; outline, end and lastLayer then lie 2,
        // 1.6 and 3.99 back in from ptContour.
        var ptContour = Geometry2.genOffsetedPoly(contourOriginalModel, 2 * setting.Offset);
        var outline = Geometry2.genOffsetedPoly(ptContour, -setting.Offset);
        var end = Geometry2.genOffsetedPoly(ptContour, -0.8f * setting.Offset);
        var lastLayer = Geometry2.genOffsetedPoly(ptContour, (-setting.Offset * 2 + 0.01f));
        var modelOffsetdByHoles = new ListSegment();
        if (setting.AddHoles)
        {
            // The hole region is the outline shrunk by one hole diameter, so candidate centres
            // stay away from the edge.
            modelOffsetdByHoles = Geometry2.genOffsetedPoly(contourOriginalModel, -setting.HoleDiameter);
        }
        Contours lstHoles = new Contours();
        Contours lstHolesContours = new Contours();
        // An empty outline (a contour slice that found nothing) gives a zero box and no holes; the
        // plate then falls back to the square below.
        var lstContourMaxs = new Vector2(contourOriginalModel.DefaultIfEmpty().Max(t => t.X), contourOriginalModel.DefaultIfEmpty().Max(t => t.Y));
        var lstContourMins = new Vector2(contourOriginalModel.DefaultIfEmpty().Min(t => t.X), contourOriginalModel.DefaultIfEmpty().Min(t => t.Y));
        if (setting.AddHoles)
        {
            // Centres step by twice the diameter, e.g. diameter 3 places centres 6 apart with a
            // gap of 3 between holes.
            for (var x = lstContourMins.X; x < lstContourMaxs.X; x += setting.HoleDiameter * 2f)
            {
                for (var y = lstContourMins.Y; y < lstContourMaxs.Y; y += setting.HoleDiameter * 2f)
                {
                    // Any result other than 'o' keeps the candidate.
                    if (Geometry2.pointInPolygon(modelOffsetdByHoles, new Vector2(x, y)) != 'o')
                    {
                        lstHoles.Add(Geometry2.genRoundedCylinderContour(new Vector2(x, y), setting.HoleDiameter / 2, 12, false));
                    }
                }
            }
            // A second pass keeps a hole only when every one of its points tests 'i' against
            // lastLayer, so kept holes lie inside the inner ring.
            foreach (var holeaddoptimizing in lstHoles)
            {
                var isOK = true;

                foreach (var waterEntry in holeaddoptimizing)
                {
                    if (Geometry2.pointInPolygon(lastLayer, waterEntry) != 'i')
                    {
                        isOK = false;
                        continue;
                    }
                }

                if (isOK)
                {
                    lstHolesContours.Add(holeaddoptimizing);
                }
            }
        }
        try
        {
            // Hole contours go into both the top and bottom lists so triangulation leaves them
            // open.
            var topContours = new Contours() { ptContour };
            topContours.AddRange(lstHolesContours);
            var bottomContours = new Contours() { outline };
            bottomContours.AddRange(lstHolesContours);

            var bottomGcodes = MeshBuilder.TriangulateContours(bottomContours, support, true, false);
            var topGcodes = MeshBuilder.TriangulateContours(topContours, plate, false, false);
            // Joins ptContour at top height to outline at bottom height, giving a side wall that
            // narrows by Offset toward the bottom.
            var sideGcodes = MeshBuilder.TriangulateRegion(ptContour, outline, plate, support, true);

            // Hollow replaces the full top with a floor at mid height inside lastLayer, a top ring
            // between ptContour and outline, and an inner wall from outline at the top down to
            // lastLayer at the floor.
            if (setting.Hollow)
            {
                var hollowContours = new Contours() { lastLayer };
                hollowContours.AddRange(lstHolesContours);
                topGcodes = MeshBuilder.TriangulateContours(hollowContours, contour, false, false);
                var roofGcodes = MeshBuilder.TriangulateRegion(ptContour, outline, plate, plate, false);
                baseGCodes.AddRange(roofGcodes);
                var innerGcodes = MeshBuilder.TriangulateRegion(outline, lastLayer, plate, contour, false);
                baseGCodes.AddRange(innerGcodes);
            }

            baseGCodes.AddRange(sideGcodes);
            baseGCodes.AddRange(bottomGcodes);
            baseGCodes.AddRange(topGcodes);

            // Each kept hole gets a wall down to the bottom, starting at the mid-height floor when
            // hollow and at the top otherwise.
            foreach (var boxcontourtogcode in lstHolesContours)
            {
                if (setting.Hollow)
                {
                    var contourHolesToGCodes = BeamFactory.CreateWall(BeamFactory.CreateLoop(boxcontourtogcode, contour), BeamFactory.CreateLoop(boxcontourtogcode, support), true);
                    baseGCodes.AddRange(contourHolesToGCodes);
                }
                else
                {
                    var plateBottomGcodes = BeamFactory.CreateWall(BeamFactory.CreateLoop(boxcontourtogcode, plate), BeamFactory.CreateLoop(boxcontourtogcode, support), true);
                    baseGCodes.AddRange(plateBottomGcodes);
                }

            }

            string text = ("Better 1.0 alpha");
            if (setting.AddText)
            {
                try
                {
                    // The title has a fixed substring removed and spaces turned into hyphens, and
                    // each character is rendered separately at 0.75 of the plate height.
                    string text2 = Model().GetModelTitle().Replace("GarleRioSliceStudio", string.Empty).Replace(' ', '-');
                    List<TextPath> list = new List<TextPath>();
                    for (int i = 0; i < text2.Length; i++)
                    {
                        TextPath t3DText = new TextPath(text2[i].ToString(), text, setting.Height * 0.75f);
                        t3DText.Render();
                        list.Add(t3DText);
                    }
                    List<TextPath> list2 = new List<TextPath>();
                    // Scales the letters so the span from the lowest bottom to the highest top
                    // becomes 2; a span of 8 gives a factor of 0.25. An empty title makes Max
                    // throw, which is logged below.
                    float num = list.Max((TextPath t) => t.GetMax().Y) - list.Min((TextPath t) => t.GetMin().Y);
                    float num2 = 2f / num;
                    foreach (TextPath item in list)
                    {
                        if (item.IsValid())
                        {
                            item.Scale(num2);
                            // The split height is just under half the plate height, clamped at
                            // zero for thin plates.
                            float x = setting.Height / 2f - 0.1f;
                            item.Split(System.Math.Max(0f, x));
                            list2.Add(item);
                        }
                    }
                    // Letters are laid out along the end contour, which sits between the outer
                    // edge and the inner ring.
                    foreach (TextPath placed in TextPath.Layout(end, list2))
                    {
                        baseGCodes.AddRange(placed.GetPieces());
                    }
                }
                catch (Exception ex)
                {
                    DrawHub.WriteDebug("GenSupportBasePlateContour: " + ex.Message);
                }

            }
        }
        catch (Exception)
        {
            // The fallback rebuilds a solid slab around the bounding square, with no holes, text
            // or hollowing.
            contourOriginalModel = new ListSegment();
            contourOriginalModel.Add(new Vector2(boxMin.X, boxMin.Y));
            contourOriginalModel.Add(new Vector2(boxMax.X, boxMin.Y));
            contourOriginalModel.Add(new Vector2(boxMax.X, boxMax.Y));
            contourOriginalModel.Add(new Vector2(boxMin.X, boxMax.Y));

            ptContour = Geometry2.genOffsetedPoly(contourOriginalModel, 2 * setting.Offset);
            outline = Geometry2.genOffsetedPoly(ptContour, -setting.Offset);
            lastLayer = Geometry2.genOffsetedPoly(ptContour, (-setting.Offset * 2 + 0.01f));

            var topContours = new Contours();
            topContours.Add(ptContour);
            var bottomGcodes = MeshBuilder.TriangulateContours(new Contours() { outline }, support, true, false);
            var topContourGcode = MeshBuilder.TriangulateContours(topContours, plate, false, false);
            var sideGcodes = MeshBuilder.TriangulateRegion(ptContour, outline, plate, support, true);
            baseGCodes = new List<Triangle2>();
            baseGCodes.AddRange(sideGcodes);
            baseGCodes.AddRange(bottomGcodes);
            baseGCodes.AddRange(topContourGcode);
        }

        {
            // All triangles go into a single mesh in the workspace node colour.
            var fm3dml = new SurfaceMesh(Workspace.GetSettings().NodeColor, baseGCodes);
            { GetItems().Add(fm3dml); }
        }
    }

    #region
    /*!
    * \brief      Applies the settings and rebuilds the base plate.
    * \param [1] a The base plate settings.
    */
    public override void ApplySettings(FAttachedObjectSettings a)
    {
        SetSettings((FSupportBasePlateSetting)a);
        GenerateBasePlate();
        ResetStyles();

        SelectByFlags(0u);
    }

    public override void RefreshAll()
    {
        // Skips refreshing while the workspace is busy, such as during the contour slice.
        if (Workspace.IsBusy)
        {
            return;
        }
        // Viewed from below, the first item is dimmed to 0.3 opacity, and with HideWhenBelow the
        // base refresh is skipped.
        if (Workspace.ViewPoint.Z < 0f)
        {
            if (GetItems().Count > 0)
            {
                Enumerable.First(GetItems()).SetOpacity(0.3f);//float to make it look transparent
            }
            if (Workspace.HideWhenBelow)
            {
                return;
            }
        }
        else if (GetItems().Count > 0)
        {
            // Restores full opacity once the view is back above the plate.
            Enumerable.First(GetItems()).SetOpacity(1f);
        }
        base.RefreshAll();
    }

    public override void UpdateAll()
    {
        if (Workspace.IsBusy)
        {
            return;
        }
        // Updates are skipped entirely while the view is below the plate.
        if (Workspace.ViewPoint.Z < 0f)
        {
            return;
        }
        base.UpdateAll();
    }
    #endregion

    public override void Move(float x, float y, float z, Vector33 point)
    {
        // The angles are in degrees about X, Y and Z. Only a turn about the vertical axis alone is
        // applied to the plate, so it stays flat; any tilt leaves it unchanged.
        if (z != 0 && x == 0 && y == 0)
        {
            foreach (var item in GetItems())
            {
                item.Rotate(x, y, z, point, false);
            }
        }
    }

    public override void Shift(float deltaX, float deltaY, float deltaZ)
    {
        // deltaZ is dropped so the plate keeps its height, and a purely vertical shift does
        // nothing.
        if (deltaX != 0 || deltaY != 0)
        {
            foreach (var item in GetItems())
            {
                item.Translate(deltaX, deltaY, 0);
            }
        }

    }
}
