/*
 * Holds one part's overhang overlay geometry and draws it. The geometry is minima points, cup
 * contours, ceiling contours, first-layer island points and intersection contours, all in
 * mesh-local coordinates. Refresh checks the settings and the toolbar visibility, then starts a
 * background IslandBuilder; if one is already running, it cancels it and sets redoCalculation so
 * that OvChanged restarts the build instead of applying its result. OvChanged passes finished
 * results to ApplyResult, which fills the lists from dictionaries keyed by the part's Id. Draw
 * uploads each list into its own renderer once and draws it with the mesh's world matrix, skipping
 * the whole pass while IsBuilding is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// part overhang data
/// </summary>
public sealed class SupportOverlay : IDisposable
{
    /// <summary>
    /// overhang calculation is running
    /// </summary>
    public bool IsBuilding = false;
    /// <summary>
    /// show overhang data of this part
    /// </summary>
    public bool ShowAllSupports = false;
    /// <summary>
    /// part has islands
    /// </summary>
    public bool IsDisabled = false;
    /// <summary>
    /// Mesh-local marker positions, filled by ApplyResult from islandsByPart and drawn as a point
    /// mesh when ShowZMinima is on.
    /// </summary>
    private List<Vector33> partZMinima;
    private List<Vector33> partIslands;
    /// <summary>
    /// Each inner list is one contour. partCupCount counts bodies, not contours, so partCups.Count
    /// can exceed it.
    /// </summary>
    private List<List<Vector33>> partCups;
    private List<List<Vector33>> partCeiling;
    /// <summary>
    /// Holds the first point of each lowest-height contour per island group, used instead of
    /// partCeiling when ShowIslandsOnlyFirstLayer is set.
    /// </summary>
    private List<Vector33> partIslandsFirstLayer;
    private List<List<Vector33>> partIntersections;
    private int partCupCount;
    private int partCeilingCount = 0;

    /// <summary>
    /// Draw uploads a list into its renderer only while HasPrimaryHandle is false, so a renderer
    /// that has already uploaded keeps drawing its earlier vertices until its handle is gone.
    /// </summary>
    private LineBatch drawRenderCups = new LineBatch();
    private LineBatch drawRenderCeiling = new LineBatch();
    private MeshRenderer drawRenderIslands = new MeshRenderer();
    private MeshRenderer drawRenderZMinima = new MeshRenderer();
    private LineBatch drawRenderIntersects = new LineBatch();
    /// <summary>
    /// The part whose Id keys every result dictionary in ApplyResult and which is handed to
    /// IslandBuilder. Draw and Refresh use their usedEngine argument instead.
    /// </summary>
    private StlModel fSTL = null;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="part"></param>
    public SupportOverlay(StlModel part)
    {
        this.fSTL = part;
    }

    /// <summary>
    /// make a copy of this overhang data
    /// </summary>
    /// <param name="newPart"></param>
    /// <returns></returns>
    public SupportOverlay Clone(StlModel newPart)
    {
        // The clone gets its own new renderers and starts with IsBuilding false and no builder, so
        // it uploads its own batches on its first Draw.
        SupportOverlay res = new SupportOverlay(newPart);
        res.IsDisabled = IsDisabled;
        res.ShowAllSupports = ShowAllSupports;
        if (partIslands != null)
        {
            // ToList creates a new list, so later additions or removals in one overlay do not
            // affect the other.
            res.partIslands = partIslands.ToList();
        }
        if (partZMinima != null)
        {
            res.partZMinima = partZMinima.ToList();
        }
        if (partIslandsFirstLayer != null)
        {
            res.partIslandsFirstLayer = partIslandsFirstLayer.ToList();
        }
        // The counts are copied even when the lists are null; GetCupCount and GetIslandCount
        // return 0 in that case.
        res.partCupCount = partCupCount;
        res.partCeilingCount = partCeilingCount;
        if (this.partCups != null)
        {
            // Nested lists are rebuilt one inner list at a time, so inner lists are not shared
            // with the source either.
            res.partCups = new List<List<Vector33>>();
            foreach (var c in this.partCups)
            {
                res.partCups.Add(c.ToList());
            }
        }
        if (this.partCeiling != null)
        {
            res.partCeiling = new List<List<Vector33>>();
            foreach (var c in this.partCeiling)
            {
                res.partCeiling.Add(c.ToList());
            }
        }
        if (partIntersections != null)
        {
            res.partIntersections = new List<List<Vector33>>();
            foreach (var c in partIntersections)
            {
                res.partIntersections.Add(c.ToList());
            }
        }
        return res;
    }

    /// <summary>
    /// overhang data should be displayed
    /// </summary>
    /// <returns></returns>
    public bool ShouldDisplay()
    {
        // Returns false only when cups, minima and islands are all hidden and neither
        // ShowAllSupports nor exact collision is on. Otherwise both toolbar items must be visible,
        // e.g. ShowCups on with CriticalMinimaToggle hidden still gives false.
        if (!Workspace.GetSettings().ShowCups && !Workspace.GetSettings().ShowZMinima && !Workspace.GetSettings().ShowIslands)
        {
            if (!ShowAllSupports && !Workspace.GetSettings().CalculateExactPartSupportCollision)
            {
                return false;
            }
        }
        return ToolBarRegistry.ShowIslandsCommand.IsVisible() && ToolBarRegistry.CriticalMinimaToggle.IsVisible();
    }

    /// <summary>
    /// overhang context has overhang part data
    /// </summary>
    /// <returns></returns>
    public bool HasLayers()
    {
        // Only cup and ceiling contours count here; minima and intersections alone do not make
        // this true.
        if (!ShouldDisplay()) return false;
        if (partCups != null && partCups.Count > 0) return true;
        if (partCeiling != null && partCeiling.Count > 0) return true;
        return false;
    }

    /// <summary>
    /// overhang context overhang cups count
    /// </summary>
    /// <returns></returns>
    public int GetCupCount()
    {
        if (this.partCups == null) return 0;
        // This is the number of bodies read in ApplyResult, not the number of contour lists.
        return this.partCupCount;
    }
    /// <summary>
    /// overhang context overhang islands count
    /// </summary>
    /// <returns></returns>
    public int GetIslandCount()
    {
        if (this.partCeiling == null) return 0;
        return this.partCeilingCount;
    }

    /// <summary>
    /// overhang context has intersection data
    /// </summary>
    /// <returns></returns>
    public int HasIntersections()
    {
        // Returns 1 whenever the list exists, even if it is empty, and 0 only for null.
        if (this.partIntersections == null) return 0;
        return 1;
    }

    /// <summary>
    /// islands are shown for this part
    /// </summary>
    /// <returns></returns>
    public bool IsIslandsHidden()
    {
        // Returns true when islands would be drawn for this part: never while IsDisabled,
        // otherwise when ShowIslands or ShowAllSupports is set.
        if (this.IsDisabled) return false;
        if (Workspace.GetSettings().ShowIslands) return true;
        return this.ShowAllSupports;
    }

    /// <summary>
    /// draw overhang data for this part
    /// </summary>
    /// <param name="usedEngine"></param>
    public void Draw(StlModel usedEngine)
    {
        if (this.IsBuilding) return;
        if (Workspace.GetIsBusy()) return;
        if (!this.ShouldDisplay()) return;
        // First throws if the part has no mesh items. Every list below is stored mesh-local, so
        // this world matrix places it in the scene.
        Matrix4 overhangModel = usedEngine.GetMeshItems().First<Mesh2>().GetWorldMatrix(false);

        if (this.partZMinima != null)
        {
            if (Workspace.GetSettings().ShowZMinima)
            {
                if (!this.drawRenderZMinima.HasPrimaryHandle())
                {
                    this.drawRenderZMinima.UploadVertices(this.partZMinima.ToArray());
                }
                this.drawRenderZMinima.DrawBatch(overhangModel, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().ZMinimaColor), 20);
            }
        }
        // Depth testing is off for the cup, ceiling and intersection lines so they are drawn over
        // the mesh; the minima points above are still depth-tested. It is turned back on at the
        // end of Draw.
        AppHost.GetClock().Disable(Capability.DepthTest);
        if (this.partCups != null)
        {
            if (Workspace.GetSettings().ShowCups || ShowAllSupports)
            {
                if (!this.drawRenderCups.HasPrimaryHandle())
                {
                    this.drawRenderCups.UploadVertices(this.partCups);
                }
                // Each line batch is rendered between Begin and Unbind on the shared renderer,
                // with its color from settings.
                ServiceRegistry.GetRenderer().Begin(overhangModel, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().CupColor), 1f, false, false);
                this.drawRenderCups.Render();
                ServiceRegistry.GetRenderer().Unbind();
            }
        }
        if (this.partCeiling != null)
        {
            if (Workspace.GetSettings().ShowIslands || this.ShowAllSupports)
            {
                // partIslandsFirstLayer is assigned in the same block as partCeiling in
                // ApplyResult, so it is set whenever partCeiling is.
                if (Workspace.GetSettings().ShowIslandsOnlyFirstLayer)
                {
                    if (!this.drawRenderIslands.HasPrimaryHandle())
                    {
                        this.drawRenderIslands.UploadVertices(this.partIslandsFirstLayer.ToArray());
                    }
                    this.drawRenderIslands.DrawBatch(overhangModel, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().IslandColor), 20);
                }
                else
                {
                    if (!this.drawRenderCeiling.HasPrimaryHandle())
                    {
                        this.drawRenderCeiling.UploadVertices(this.partCeiling);
                    }
                    ServiceRegistry.GetRenderer().Begin(overhangModel, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().IslandColor), 1f, false, false);
                    this.drawRenderCeiling.Render();
                    ServiceRegistry.GetRenderer().Unbind();
                }
            }
        }
        if (this.partIntersections != null)
        {
            // Intersections are drawn whenever exact collision is on or ShowAllSupports is set,
            // independent of the cup and island settings.
            if (Workspace.GetSettings().CalculateExactPartSupportCollision || this.ShowAllSupports)
            {
                if (!this.drawRenderIntersects.HasPrimaryHandle())
                {
                    this.drawRenderIntersects.UploadVertices(this.partIntersections);
                }
                ServiceRegistry.GetRenderer().Begin(overhangModel, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().IntersectingSupportColor), 1f, false, false);
                this.drawRenderIntersects.Render();
                ServiceRegistry.GetRenderer().Unbind();
            }
        }
        AppHost.GetClock().Enable(Capability.DepthTest);
    }

    /// <summary>
    /// recalculate overhang data
    /// </summary>
    /// <param name="usedEngine"></param>
    public void Refresh(StlModel usedEngine)
    {
        if (Workspace.GetIsBusy()) return;
        if (!this.ShouldDisplay()) return;
        // Only parts whose GetPartState() is 0 are analysed.
        if (usedEngine.GetPartState() != 0) return;
        // With ShowAllSupports set but cups and islands both turned off, no new calculation is
        // started.
        if (this.ShowAllSupports && !Workspace.GetSettings().ShowCups && !Workspace.GetSettings().ShowIslands) return;
        if (!ToolBarRegistry.ShowIslandsCommand.IsVisible() || !ToolBarRegistry.CriticalMinimaToggle.IsVisible()) return;
        // A running build is cancelled rather than waited for. The flag makes OvChanged discard
        // that run and start again with current settings.
        if (this.IsBuilding)
        {
            this.ovExtents?.Cancel();
            this.redoCalculation = true;
            return;
        }
        this.startCalculation();
    }

    private void startCalculation()
    {
        // The result lists are cleared before the new build. partZMinima and the counts keep their
        // values until ApplyResult replaces them; Draw returns early while IsBuilding is set.
        this.partCups = null;
        this.partCeiling = null;
        this.partIslands = null;
        this.partIslandsFirstLayer = null;
        this.partIntersections = null;
        this.ShowAllSupports = false;
        this.IsBuilding = true;
        // The ShowCups, ShowIslands and exact-collision settings are read now, so changing them
        // later needs another Refresh to take effect.
        this.ovExtents = new IslandBuilder(null, new StatusCallback(this.OvChanged), this.fSTL, Workspace.GetSettings().ShowCups, Workspace.GetSettings().ShowIslands, false, Workspace.GetSettings().CalculateExactPartSupportCollision);
        this.ovExtents.Start(false);
    }

    private bool redoCalculation = false;
    private IslandBuilder ovExtents;
    /// <summary>
    /// Runs when the builder reports back. A pending redo restarts the build and skips both
    /// applying and the cleanup below.
    /// </summary>
    private void OvChanged(bool isDone, string error)
    {
        if (this.redoCalculation)
        {
            this.redoCalculation = false;
            this.IsBuilding = true;
            this.startCalculation();
            return;
        }
        // Results are applied only when isDone is false and error is null or empty; any other
        // callback just ends this build.
        if (isDone == false)
        {
            if (string.IsNullOrEmpty(error))
            {
                ApplyResult(this.ovExtents);
            }
        }
        this.IsBuilding = false;
        bool isVert2 = false;
        // Analysis log entries are deleted only when no overlay on any part is still building, so
        // one part finishing does not remove another part's entries.
        foreach (StlModel part in Workspace.Parts)
        {
            if (part.OverhangOverlay != null)
            {
                if (part.OverhangOverlay.IsBuilding)
                {
                    isVert2 = true;
                }
            }
        }
        if (isVert2 == false)
        {
            AppHost.GetLogger().DeleteFor(ItemGroup.Analysis);
        }
        AppHost.GetStorage().ScheduleCleanup(true, false);
    }

    /// <summary>
    /// done show the results
    /// </summary>
    /// <param name="task"></param>
    internal void ApplyResult(IslandBuilder task)
    {
        // releaseRenderers is queued through ItemCommands instead of being called inside this
        // callback.
        ItemCommands.QueueAction(new System.Action(releaseRenderers));
        if (task.islandFoundByPart != null)
        {
            if (task.islandFoundByPart.ContainsKey(fSTL.GetId()))
            {
                // A part missing from islandFoundByPart keeps its previous IsDisabled value.
                this.IsDisabled = task.islandFoundByPart[this.fSTL.GetId()];
            }
        }
        if (task.islandsByPart != null)
        {
            if (task.islandsByPart.ContainsKey(fSTL.GetId()))
            {
                // Only entries whose hidden is false and whose worldPosition component exceeds 0.001 become
                // markers.
                this.partZMinima = task.islandsByPart[fSTL.GetId()].Where(support => !support.hidden && support.worldPosition.Z > 0.001f).Select(support => support.localPosition).ToList();
            }
        }
        // WorldToLocal on this mesh turns the world-space contour points into the mesh-local space
        // that Draw expects.
        Mesh2 overhangModel = this.fSTL.GetMeshItems().First();
        if (task.bodiesByPart != null)
        {
            if (task.bodiesByPart.ContainsKey(fSTL.GetId()))
            {
                // Example: two bodies with 3 and 2 contours give partCupCount 2 and five lists in
                // partCups.
                this.partCups = new List<List<Vector33>>();
                this.partCupCount = 0;
                foreach (var tlist in task.bodiesByPart[fSTL.GetId()])
                {
                    partCupCount++;
                    foreach (var result in tlist.contours)
                    {
                        var cuPoints = new List<Vector33>(result.Points.Count);
                        foreach (var p in result.Points)
                        {
                            // The contour's 2D point gets its Z from the contour Height and is
                            // then mapped through the mesh's WorldToLocal.
                            cuPoints.Add(overhangModel.WorldToLocal(new Vector33((float)p.X, (float)p.Y, (float)result.Height)));
                        }
                        partCups.Add(cuPoints);
                    }
                }
            }
        }
        if (task.islandGroupsByPart != null)
        {
            if (task.islandGroupsByPart.ContainsKey(fSTL.GetId()))
            {
                this.partCeilingCount = 0;
                this.partCeiling = new List<List<Vector33>>();

                this.partIslandsFirstLayer = new List<Vector33>();
                foreach (var object_list in task.islandGroupsByPart[fSTL.GetId()])
                {
                    // A group is counted before the empty check, so a group with no islands still
                    // adds 1 to partCeilingCount.
                    this.partCeilingCount++;
                    var poly = object_list.Islands.OrderBy(contour => contour.Height).ToList();
                    if (poly.Count() == 0) continue;
                    // firstZ is the lowest height. Every contour at exactly that height adds its
                    // first point, e.g. heights 0.5, 0.5 and 0.75 give two first-layer points,
                    // while all three become ceiling lists.
                    double firstZ = poly.First().Height;
                    foreach (var result in object_list.Islands.OrderBy(contour => contour.Height))
                    {
                        if (result.Height == firstZ && result.Points.Count > 0)
                        {
                            var p = result.Points[0];
                            this.partIslandsFirstLayer.Add(overhangModel.WorldToLocal(new Vector33((float)p.X, (float)p.Y, (float)result.Height)));
                        }
                        var cuPoints = new List<Vector33>(result.Points.Count);
                        foreach (var p in result.Points)
                        {
                            cuPoints.Add(overhangModel.WorldToLocal(new Vector33((float)p.X, (float)p.Y, (float)result.Height)));
                        }
                        this.partCeiling.Add(cuPoints);
                    }
                }
            }
        }
        if (task.supportsByPart != null)
        {
            if (task.supportsByPart.ContainsKey(fSTL.GetId()))
            {
                // Every contour of every part in each support entry becomes one line list; no
                // count is kept for intersections.
                this.partIntersections = new List<List<Vector33>>();

                foreach (var object_list in task.supportsByPart[fSTL.GetId()])
                {
                    foreach (var result in object_list.Parts)
                    {
                        var cuPoints = new List<Vector33>(result.Points.Count);
                        foreach (var p in result.Points)
                        {
                            cuPoints.Add(overhangModel.WorldToLocal(new Vector33((float)p.X, (float)p.Y, (float)result.Height)));
                        }
                        partIntersections.Add(cuPoints);
                    }
                }
            }
        }
    }
    /// <summary>
    /// cleanup overhang
    /// </summary>
    public void Dispose()
    {
        // Resets both counts and schedules release of all five renderers; the result lists stay as
        // they are.
        this.partCeilingCount = 0;
        this.partCupCount = 0;
        this.drawRenderCeiling?.ScheduleRelease();
        this.drawRenderIslands?.ScheduleRelease();
        this.drawRenderCups?.ScheduleRelease();
        this.drawRenderZMinima?.ScheduleRelease();
        this.drawRenderIntersects?.ScheduleRelease();
    }

    /// <summary>
    /// The same five releases as Dispose, without the count reset, queued by ApplyResult.
    /// </summary>
    private void releaseRenderers()
    {
        this.drawRenderCeiling?.ScheduleRelease();
        this.drawRenderIslands?.ScheduleRelease();
        this.drawRenderCups?.ScheduleRelease();
        this.drawRenderZMinima?.ScheduleRelease();
        this.drawRenderIntersects?.ScheduleRelease();
    }
}
