/*
 * Scale tool that keeps a slider view in step with the parts on display and turns slider edits
 * into scaling of those parts. Each scaling event runs ApplyScale, which scales every displayed
 * part, keeps its lowest point at the same height, rebuilds the scene, reloads the sliders through
 * SyncAll and closes the panel. SyncAll also runs at construction and on each BatchChangedArgs
 * message. While it writes the sliders it raises the inherited isUpdating flag, so those writes do
 * not feed back into ApplyScale.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ScalePanel : BaseTool
{
    /// <summary>
    /// Selects which axes ApplyScale changes: X, Y and Z force the other two factors to 1, while
    /// All leaves all three as computed.
    /// </summary>
    private enum ScaleMode
    {
        X,
        Y,
        Z,
        All
    }

    private readonly ISliderSettings sliders;
    private bool homethePad;

    /// <summary>
    /// Wires each slider event to a handler, restores the tooltip value from UIScale (Dispose saves
    /// it back), registers OnBatchChanged with the message bus, and finally loads the sliders via
    /// SyncAll.
    /// </summary>
    public ScalePanel(ISliderSettings mayFlyDlg, bool homethePad) : base(ResourceStrings.ScalePanelTitle())
    {
        sliders = mayFlyDlg;
        this.homethePad = homethePad;
        sliders.SetExtraControlsVisible(homethePad);
        mayFlyDlg.SetTooltip(Workspace.GetSettings().UIScale);
        sliders.AddScaleToggledHandler(new EventHandler(OnReset));
        sliders.AddOpacityChangedHandler(new EventHandler(OnUniformScaleChanged));
        mayFlyDlg.AddScaleAChangedHandler(new EventHandler(OnScaleXChanged));
        mayFlyDlg.AddScaleBChangedHandler(new EventHandler(OnScaleYChanged));
        mayFlyDlg.AddScaleCChangedHandler(new EventHandler(OnScaleZChanged));
        mayFlyDlg.AddPrimaryToggledHandler(new EventHandler(OnExtraApply));
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(new Action<BatchChangedArgs>(OnBatchChanged));

        SyncAll();
    }

    protected override IRefreshable GetView()
    {
        return sliders;
    }

    /// <summary>
    /// Fits only the first displayed part through ScaleToFit, using the extra scale and a count of
    /// at least 1 (a count of 0 becomes 1), then rebuilds, resyncs and closes; with no parts it
    /// does nothing.
    /// </summary>
    private void OnExtraApply(object sender, EventArgs e)
    {
        StlModel model = Workspace.GetPartsForDisplay().FirstOrDefault();

        if (model == null)
            return;

        Workspace.isAutoRotate = true;
        model.ScaleToFit(sliders.GetExtraScale(), true, Math.Max(1, sliders.GetExtraCount()), false);
        Workspace.isAutoRotate = false;
        Workspace.RebuildScene();

        SyncAll();

        SetIsOpen(false);
    }

    private void OnScaleZChanged(object sender, EventArgs e)
    {
        if (isUpdating)
            return;

        // SyncAll enables the per-axis sliders only when exactly one part is displayed; this
        // handler reads that part with First.
        StlModel model = Workspace.GetPartsForDisplay().First();
        // When GetVisible is true the same factor goes to all three axes instead of Z alone.
        ScaleMode mode = sliders.GetVisible() ? ScaleMode.All : ScaleMode.Z;
        // The slider was loaded from this same GetCachedBounds().GetSize() component, so the quotient is a
        // relative factor. For example, 30 / 20 = 1.5.
        ApplyScale(sliders.GetScaleC() / model.GetCachedBounds().GetSize().Z, false, mode);
    }

    private void OnScaleYChanged(object sender, EventArgs e)
    {
        if (isUpdating)
            return;

        StlModel model = Workspace.GetPartsForDisplay().First();
        ScaleMode mode = sliders.GetVisible() ? ScaleMode.All : ScaleMode.Y;
        ApplyScale(sliders.GetScaleB() / model.GetCachedBounds().GetSize().Y, false, mode);
    }

    private void OnScaleXChanged(object sender, EventArgs e)
    {
        if (isUpdating)
            return;

        StlModel model = Workspace.GetPartsForDisplay().First();
        ScaleMode mode = sliders.GetVisible() ? ScaleMode.All : ScaleMode.X;
        // Same relative-factor scheme as the Z handler, using the X size of the cached bounds.
        ApplyScale(sliders.GetScaleA() / model.GetCachedBounds().GetSize().X, false, mode);
    }

    /// <summary>
    /// The uniform slider holds an absolute scale; ApplyScale divides it by each part's current
    /// scale, so a target of 3 on a part at scale 2 applies a factor of 1.5.
    /// </summary>
    private void OnUniformScaleChanged(object sender, EventArgs e)
    {
        if (isUpdating)
            return;
        ApplyScale(sliders.GetOpacity(), true, ScaleMode.All);
    }

    /// <summary>
    /// Asks ApplyScale for an absolute uniform scale of 1, which returns each part to unit mesh
    /// scale, then refreshes the scale text.
    /// </summary>
    private void OnReset(object sender, EventArgs e)
    {
        ApplyScale(1, true, ScaleMode.All);
        sliders.SetScaleText(sliders.GetOpacity().ToString("N4"));
    }

    private void OnBatchChanged(BatchChangedArgs args)
    {
        DrawHub.WriteDebug(StringTable.GetString(-1394791402));
        SyncAll();
    }

    /// <summary>
    /// Reloads the sliders from the displayed parts in three cases: with none, the controls are
    /// disabled and set to 1; with one, they show its first mesh item's X scale and its cached
    /// bounds size per axis; with several, they show the combined bounds and per-axis editing is
    /// disabled.
    /// </summary>
    private void SyncAll()
    {
        // isUpdating stays raised while sliders are loaded, so the change handlers and ApplyScale ignore
        // these programmatic updates. It must be cleared at the end.
        isUpdating = true;
        DrawHub.WriteDebug(StringTable.GetString(-1394790929));

        sliders.SetExtraEnabled(false);
        int count = Workspace.CountPartsForDisplay();
        if (count == 0)
        {
            sliders.SetPrimaryEnabled(false);
            sliders.SetScaleEnabled(false);
            sliders.SetPrimaryScale(1);
            sliders.SetScaleA(1);
            sliders.SetScaleB(1);
            sliders.SetScaleC(1);
        }
        else if (count == 1)
        {
            sliders.SetPrimaryEnabled(true);
            sliders.SetScaleEnabled(true);
            sliders.SetExtraEnabled(true);
            StlModel l = Workspace.GetPartsForDisplay().First();
            // Only the X component of the first mesh item's scale feeds the primary slider.
            Vector33 scale = l.GetMeshItems().First().GetScale();
            sliders.SetPrimaryScale(scale.X); // x, 
            sliders.SetScaleA(l.GetCachedBounds().GetSize().X); // x, 
            sliders.SetScaleB(l.GetCachedBounds().GetSize().Y); // y
            sliders.SetScaleC(l.GetCachedBounds().GetSize().Z); // z
        }
        else
        {
            List<StlModel> l = Workspace.GetPartsForDisplay();
            List<float> altitudeList = new List<float>();

            foreach (StlModel stl in l)
            {
                // Scales are rounded to 4 decimals before comparing, so 1.00004 and 1.0 both give
                // 1.0 and count as one value; a single shared value is shown, otherwise 1.
                float altitude = (float)Math.Round((decimal)stl.GetMeshItems().First().GetScale().X, 4);
                if (!altitudeList.Contains(altitude))
                    altitudeList.Add(altitude);
            }
            if (altitudeList.Count == 1)
                sliders.SetPrimaryScale(altitudeList[0]);
            else
                sliders.SetPrimaryScale(1);

            // The bounds span all displayed parts together, so the axis sliders show the size of
            // the whole selection.
            BoundingBox2 selectionBound = new BoundingBox2(l, false);
            sliders.SetScaleA(selectionBound.GetSize().X);
            sliders.SetScaleB(selectionBound.GetSize().Y);
            sliders.SetScaleC(selectionBound.GetSize().Z);
            sliders.SetPrimaryEnabled(true);
            sliders.SetScaleEnabled(false);
        }
        sliders.SetScaleText(sliders.GetOpacity().ToString("N4"));
        isUpdating = false;
    }

    /// <summary>
    /// Does nothing while isUpdating is set. For each displayed part it starts with the same factor
    /// on every axis. When uniform, scale is an absolute target that becomes a per-axis factor by
    /// dividing by the first mesh item's current scale, and mode then resets the unchosen axes to
    /// 1.
    /// </summary>
    private void ApplyScale(float scale, bool uniform, ScaleMode mode)
    {
        StlModel ad;
        float fx;
        float fy;
        float fz;
        if (isUpdating)
            return;

        // isAutoRotate stays true only for the duration of the transform loop. It must be reset
        // before RebuildScene and SyncAll.
        Workspace.isAutoRotate = true;
        foreach (StlModel stl in Workspace.GetPartsForDisplay())
        {
            ad = stl;
            fx = scale;
            fy = scale;
            fz = scale;
            if (uniform)
            {
                Vector33 l = ad.GetMeshItems().FirstOrDefault().GetScale();
                fx = scale / l.X;
                fy = scale / l.Y;
                fz = scale / l.Z;
            }
            if (mode.Equals(ScaleMode.X))
            {
                fy = 1;
                fz = 1;
            }
            else if (mode.Equals(ScaleMode.Y))
            {
                fx = 1;
                fz = 1;
            }
            else if (mode.Equals(ScaleMode.Z))
            {
                fy = 1;
                fx = 1;
            }
            // Keeps the part's lowest point, supports included, at its old height. The height oldz
            // is run through the matrix built from the same factors and center, and every mesh of
            // the part and its attachments is moved back by the difference. If that matrix sends z
            // 0 to -10, all meshes move up by 10.
            float oldz = ad.GetWorldBoundingBoxInclSupports().GetMin().Z;
            Vector33 tajection = ad.GetCachedBounds().GetCenter();
            Matrix4 sd = Mate.Displacement(fx, fy, fz, tajection);
            Vector33 zd = Vector33.Transform(new Vector33(0, 0, oldz), sd);
            ad.Scale(fx, fy, fz, tajection);
            foreach (Mesh2 ui in ad.GetMeshItems())
            {
                ui.MoveBy(new Vector33(0, 0, oldz - zd.Z));
            }
            foreach (AttachableBase sh in ad.GetAttachments())
            {
                foreach (Mesh2 ui in sh.GetMeshItems())
                {
                    ui.MoveBy(new Vector33(0, 0, oldz - zd.Z));
                }
            }
        }
        Workspace.isAutoRotate = false;
        Workspace.RebuildScene();
        // SyncAll reloads the sliders from the scaled parts before the panel closes.
        SyncAll();

        SetIsOpen(false);
    }


    /// <summary>
    /// Saves the tooltip value back to UIScale, the counterpart of the constructor's SetTooltip,
    /// and passes OnBatchChanged to the bus's ForEachBatch.
    /// </summary>
    public override void Dispose()
    {
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(new Action<BatchChangedArgs>(OnBatchChanged));
        Workspace.GetSettings().UIScale = sliders.GetTooltip();
    }
}
