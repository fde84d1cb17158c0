using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.objects;

/// <summary>
/// Bucket component that turns a list of axis ranges into one scaffold mesh, and copies its
/// settings when it is cloned; it reports zero properties when serialized.
/// </summary>
[FlagAttribute((byte)1)]
[FlagAttribute2((byte)0)]
[ModelType(MiteZa.io.FTypes.FSupportScaffolding)]
internal sealed class SupportScaffold : AttachableBase, IPropertyHost
{
    /// <summary>
    /// Always 0, and this is the count that Attach writes after the base data.
    /// </summary>
    public short PropertyCount
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// The base attach is skipped while SerializationHelper.IsScanning is set, but the depth value
    /// is written in either case.
    /// </summary>
    public void Attach(ISettingSetter a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(a);
        }

        SerializationHelper.WriteDepth(a, PropertyCount);
    }

    /// <summary>
    /// Mirrors Attach: the base detach runs only when not scanning, and the depth is always read,
    /// so reads stay in step with what Attach wrote.
    /// </summary>
    public void Detach(ISettingsReader a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(a);
        }

        SerializationHelper.ReadDepth(a);
    }

    /// <summary>
    /// Returns a separate SupportScaffold produced by CloneCore.
    /// </summary>
    public SupportScaffold Duplicate2()
    {
        SupportScaffold a; a = this;
        return (SupportScaffold)a.CloneCore();
    }

    /// <summary>
    /// After the base clone, the copy is given the object returned by Settings().CreateInstance(),
    /// not the original's settings reference.
    /// </summary>
    protected override ClonedObject CloneCore()
    {
        SupportScaffold clone; clone = (SupportScaffold)base.CloneCore();
        SupportScaffold copy; copy = clone;
        copy.SetSettings(Settings().CreateInstance());
        return clone;
    }

    /// <summary>
    /// Puts each range into a grid cell by its PixelX/PixelY. Overlapping ranges in a cell are
    /// merged, bridges are added to the cells to the right and below, and the result is
    /// triangulated into one SurfaceMesh. items must not be empty, because Min and Max throw on an
    /// empty sequence.
    /// </summary>
    public void LayoutGrid(List<AxisRange> items)
    {
        int minxSet, minySet, i, j;
        FSupportScaffoldingSettings settings; settings = (FSupportScaffoldingSettings)Settings();
        Model().GetStandingLevel();
        int ui = items.Min((a) => a.PixelX);
        int @add = items.Min((a) => a.PixelY);
        int maxPixelY = items.Max((a) => a.PixelY);
        int off = items.Max((a) => a.PixelX);
        // The grid is sized to the pixel span. For example, PixelX values from 3 to 5 and PixelY
        // values from 7 to 7 give a 3-by-1 grid.
        List<AxisRange>[,] Grid; Grid = new List<AxisRange>[off - ui + 1, maxPixelY - @add + 1];
        for (minxSet = 0; minxSet < Grid.GetLength(0); minxSet++) for (minySet = 0; minySet < Grid.GetLength(1); minySet++) Grid[minxSet, minySet] = new List<AxisRange>();
        // Subtracting the minimums maps the smallest pixel coordinates to index 0.
        foreach (AxisRange item in items) Grid[item.PixelX - ui, item.PixelY - @add].Add(item);
        Stopwatch watch; watch = new Stopwatch();
        watch.Start();
        for (minxSet = 0; minxSet < Grid.GetLength(0); minxSet++)
            for (minySet = 0; minySet < Grid.GetLength(1); minySet++)
            {
                List<AxisRange> group; group = Grid[minxSet, minySet];
                if (group.Count > 1)
                {
                    bool flag; flag = true;
                    // Each pass finds the last overlapping (i, j) pair in scan order, merges the
                    // range at j into the range at i, and removes it. If only ranges 0 and 1
                    // overlap, the last pair found is (1,0), so range 0 is merged into range 1.
                    // Each pass removes one range, so the loop ends after at most Count-1 passes.
                    while (flag)
                    {
                        int keepIndex; keepIndex = -1;
                        int dropIndex; dropIndex = -1;
                        flag = false;
                        for (i = 0; i < group.Count; i++)
                            for (j = 0; j < group.Count; j++)
                                if (i != j && group[i].Overlaps(group[j]))
                                {
                                    flag = true;
                                    keepIndex = i; dropIndex = j;
                                }

                        if (flag)
                        {
                            AxisRange rem; rem = group[dropIndex];
                            group[keepIndex].Merge(rem);
                            group.Remove(rem);
                        }
                    }
                }
            }

        watch.Stop();
        // Each range gets a bridge to every range in the next column's cell and in the next row's
        // cell. The flag comes from index parity: i=2 gives true and i=3 gives false, so it
        // alternates between neighboring columns or rows.
        for (i = 0; i < Grid.GetLength(0); i++)
        {
            for (j = 0; j < Grid.GetLength(1); j++)
            {
                foreach (AxisRange nd in Grid[i, j])
                {
                    if (i + 1 < Grid.GetLength(0))
                    {
                        List<AxisRange> left; left = Grid[i + 1, j];
                        if (left.Count > 0)
                        {
                            foreach (AxisRange lf in left)
                            {
                                nd.AddBridges(lf, (i & 1) == 0, settings.GridSize);
                            }
                        }
                    }

                    if (j + 1 < Grid.GetLength(1))
                    {
                        List<AxisRange> bottom; bottom = Grid[i, j + 1];
                        if (bottom.Count > 0)
                        {
                            foreach (AxisRange bt in bottom)
                            {
                                nd.AddBridges(bt, (j & 1) == 0, settings.GridSize);
                            }
                        }
                    }
                }
            }
        }

        // Only active ranges produce geometry.
        List<Triangle2> convs; convs = new List<Triangle2>();
        for (minxSet = 0; minxSet < Grid.GetLength(0); minxSet++)
        {
            for (minySet = 0; minySet < Grid.GetLength(1); minySet++)
            {
                foreach (AxisRange nde in Grid[minxSet, minySet])
                {
                    if (nde.IsActive)
                    {
                        // The Right end uses 0.7 × Diameter, or 1.5 × Diameter when the range is
                        // flagged. With Diameter 2, that gives 1.4 or 3.
                        float w; w = 0.7f * settings.Diameter;
                        if (nde.IsFlagged) w = settings.Diameter * 1.5f;
                        // Three joined segments run Right → RightInner → LeftInner → Left. Only
                        // the outer ends of this chain are capped.
                        convs.AddRange(BuildSegments(nde.Right, w, nde.RightInner, settings.Diameter, true, false));
                        convs.AddRange(BuildSegments(nde.RightInner, settings.Diameter, nde.LeftInner, settings.Diameter, false, false));
                        convs.AddRange(BuildSegments(nde.LeftInner, settings.Diameter, nde.Left, settings.Diameter * 0.7f, false, true));
                        // Segments use 0.99 × Diameter at both ends, and both ends are capped.
                        foreach (LineSegment2 bran in nde.Segments)
                        {
                            convs.AddRange(BuildSegments(bran.Start, settings.Diameter * 0.99f, bran.End, settings.Diameter * 0.99f, true, true));
                        }
                    }
                }
            }
        }

        // All triangles go into a single mesh drawn in the workspace's NodeLineColor.
        SurfaceMesh GFrame; GFrame = new SurfaceMesh(Workspace.GetSettings().NodeLineColor, convs);
        GetItems().Add(GFrame);
    }

    /// <summary>
    /// Places a square in the XY plane around each center, with side diameter1 or diameter2. With
    /// diameter1 2, the corners of the first square sit at ±1 in X and Y from center1. Matching
    /// corners are joined by eight triangles, which form the four side faces.
    /// </summary>
    public List<Triangle2> BuildSegments(Vector33 center1, float diameter1, Vector33 center2, float diameter2, bool patchCenter1, bool patchCenter2)
    {
        List<Triangle2> result;
        float sz; sz = diameter1 / 2;
        float szs; szs = diameter2 / 2;
        Vector33 increment1; increment1 = center1 + new Vector33(sz, sz, 0);
        Vector33 tl2, bl2, bl1;
        Vector33 decrement1; decrement1 = center1 + new Vector33(-sz, sz, 0);
        bl1 = center1 + new Vector33(-sz, -sz, 0);
        Vector33 tr1; tr1 = center1 + new Vector33(sz, -sz, 0);
        tl2 = center2 + new Vector33(szs, szs, 0);
        Vector33 tr2; tr2 = center2 + new Vector33(-szs, szs, 0);
        bl2 = center2 + new Vector33(-szs, -szs, 0);
        Vector33 br2; br2 = center2 + new Vector33(szs, -szs, 0);
        result = new List<Triangle2>(8);
        result.Add(new Triangle2(tl2, increment1, decrement1));
        result.Add(new Triangle2(tl2, decrement1, tr2));
        result.Add(new Triangle2(tr2, decrement1, bl1));
        result.Add(new Triangle2(tr2, bl1, bl2));
        result.Add(new Triangle2(bl2, bl1, tr1));
        result.Add(new Triangle2(bl2, tr1, br2));
        result.Add(new Triangle2(br2, tr1, increment1));
        result.Add(new Triangle2(br2, increment1, tl2));
        // Each capped end adds two triangles that close that end's square. The result therefore
        // holds 8, 10 or 12 triangles.
        if (patchCenter1)
        {
            result.Add(new Triangle2(increment1, bl1, decrement1));
            result.Add(new Triangle2(increment1, tr1, bl1));
        }

        if (patchCenter2)
        {
            result.Add(new Triangle2(tl2, tr2, bl2));
            result.Add(new Triangle2(tl2, bl2, br2));
        }

        return result;
    }
}

/// <summary>
/// Presenter whose members each forward to StoreHolder.GetSharedHandle().ccn. Each call passes
/// StoreHolder.rdy(), a member-specific string key, and an argument array that starts with this.
/// </summary>
[FlagAttribute((byte)1)]
[FlagAttribute2((byte)0)]
internal sealed class ModelLoader : PresenterBase
{
    private IMessageView view;
    private bool initialized;
    /// <summary>
    /// The constructor hands the view straight to Initialize.
    /// </summary>
    public ModelLoader(IMessageView view)
    {
        Initialize(view);
    }
    public void Report()
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qk3a5]h", new object[] { this });
    }

    /// <summary>
    /// Each event handler forwards its sender and event arguments after this.
    /// </summary>
    private void HandleEvent1(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-t93*TKf", new object[] { this, sender, e });
    }

    private void HandleEvent2(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-sa5?h5m", new object[] { this, sender, e });
    }

    private void HandleEvent3(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-sK5?h5m", new object[] { this, sender, e });
    }

    private void HandleEvent4(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-rS4^2#k", new object[] { this, sender, e });
    }

    private void HandleEvent5(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qo10[j`", new object[] { this, sender, e });
    }

    private void HandleEvent6(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-rC1L!sa", new object[] { this, sender, e });
    }

    private void HandleEvent7(object sender, EventArgs e)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qm2d9Be", new object[] { this, sender, e });
    }

    private void RunStep()
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-sG3a5]h", new object[] { this });
    }
    public void ReportShutdown()
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qU4'Pfi", new object[] { this });
    }

    /// <summary>
    /// Forwards the supplied view together with this.
    /// </summary>
    private void Initialize(IMessageView view)
    {
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-s7#?t;5", new object[] { this, view });
    }
}
