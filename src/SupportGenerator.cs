/*
 * Generates supports for each model in a list, in up to three phases chosen by flags: finding
 * crease chains and downward-facing surface regions, turning them into contact nodes and filtering
 * those, and building support objects from the nodes that remain. Run drives the phases per
 * structure and caches world face normals and world vertex positions in shared arrays that
 * PlacePoints, IsObstructed, EvaluateContact and the surface task index into. Two background tasks
 * run alongside: a density grid built from the model, polled through optimizerRunning, and the
 * surface-region search, polled through surfaceTaskRunning. Both are waited on before their
 * results are used or released. Timing flows through ReportProgress, which restarts a shared
 * stopwatch, and UpdateTimers, which adds its elapsed time to the point or support totals.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;

/// <summary>
/// Holds the settings, per-structure working state and statistics of one generation job. Members
/// used here but not declared, such as CancelRequested, KeepRunning, Progress, Start and Finished,
/// are inherited from the base type.
/// </summary>
internal sealed class SupportGenerator : JobBase, ISessionScope, IDisposable
{
    /// <summary>
    /// Vertical pole segments for contacts that get no structure of their own. GenerateSupports
    /// replaces the bag with a new one, and EvaluateContact then adds to it from several threads
    /// under Parallel.ForEach, which is why a concurrent collection is used. The split-scaffolding
    /// branch reads a list snapshot of it.
    /// </summary>
    public ConcurrentBag<PoleSegment> Bridges = new ConcurrentBag<PoleSegment>();

    /// <summary>
    /// Profile read by every phase. When StructureSegments is off, Run writes StructureSegmentsX
    /// and StructureSegmentsY back into this same object.
    /// </summary>
    private MiteZa.fsettings.SupportProfile supportSettings;

    /// <summary>
    /// Point spacing, computed in Run as 4 × TipDiameter / (Density / 100). It is handed to crease
    /// and surface items, sets the radius of the closeness test and becomes the split-lattice
    /// Density.
    /// </summary>
    private float spacing;

    /// <summary>
    /// The three phase flags, set together by ApplyFlagsAndPause or ApplyFlagsAndResume. Each one
    /// enables a phase of Run and also decides which total UpdateTimers adds elapsed time to.
    /// </summary>
    private bool generatePoints;

    private bool calculateContacts;

    private bool generateSupports;

    private List<StlModel> structures;

    /// <summary>
    /// The structure whose CriticalFeatures every phase reads and writes. Run sets it on each
    /// iteration, so FindStructureByName and ResetResults act on whichever structure was set last.
    /// </summary>
    private StlModel currentStructure;

    /// <summary>
    /// First item of the current structure. Every face, vertex, normal and raycast lookup goes
    /// through it.
    /// </summary>
    private Mesh2 supportModel;

    /// <summary>
    /// Shared by ReportProgress, which restarts it, and UpdateTimers, which stops it and adds its
    /// elapsed time.
    /// </summary>
    private Stopwatch stopwatch;

    /// <summary>
    /// Holds one world-space normal per face of supportModel, indexed by face number. Hit tests
    /// look up a hit's FaceIndex here. Run sets it to null at the end of each structure's
    /// iteration.
    /// </summary>
    private Vector33[] vertexPositions;

    /// <summary>
    /// World-space position of each vertex of supportModel, indexed like GetVertices(). It is used
    /// by FindLowestVertices and by the face-area sums. Run sets it to null at the end of each
    /// iteration.
    /// </summary>
    private Vector33[] topVertexPositions;

    /// <summary>
    /// Crease keys that are both visible and selected, set by PlacePoints. The filters match each
    /// key's Column and Row against vertex indexes.
    /// </summary>
    private GridKey[] gridPoints;

    private string statusMessage;

    /// <summary>
    /// Milliseconds accumulated by UpdateTimers. Both totals are zeroed once at the start of Run
    /// and summed across all structures.
    /// </summary>
    private long pointTimeMs;

    private long supportTimeMs;

    /// <summary>
    /// Standing level of the current structure. EvaluateContact drops a contact's BasePoint to this
    /// level when no model surface lies below its top.
    /// </summary>
    private float groundLevel;

    /// <summary>
    /// XY rectangles that group free contacts in GenerateSupports. There is either one padded box
    /// or a grid of StructureSegmentsX × StructureSegmentsY cells.
    /// </summary>
    private List<SKRect> footprints;

    /// <summary>
    /// Command batch for the current structure. Run starts it, GenerateSupports fills it, and
    /// GenerateSupports executes it once after all footprints have been processed.
    /// </summary>
    private ActionBatch supportSet;

    /// <summary>
    /// Density grid over supportModel, built on a background task. IntersectSegment calls on it are
    /// valid only after optimizerRunning has gone false.
    /// </summary>
    private DensitySource supportWorker;

    /// <summary>
    /// True from just before the density task starts until that task finishes. Sleeping loops in
    /// Run and GenerateSupports poll it.
    /// </summary>
    private bool optimizerRunning;

    /// <summary>
    /// True while BuildSurfaceSupports runs on its task. PlacePoints and Run poll it.
    /// </summary>
    private bool surfaceTaskRunning;

    /// <summary>
    /// Clamped pole distance computed in Run. It is passed to the split-lattice settings.
    /// </summary>
    private float mainPoleDistance;

    private int poleSpacingCount;

    /// <summary>
    /// Counters that number item names and act as divisors for the averages in
    /// CalculateContactPoints. ResetResults clears them. SurfaceSupportCount is incremented on the
    /// surface task.
    /// </summary>
    public int CreaseSupportCount;

    public int SurfaceSupportCount;

    /// <summary>
    /// Per-structure statistics. Run sets or zeroes them at the top of each iteration. The surface
    /// task and CalculateContactPoints then add to them.
    /// </summary>
    public float MinHeight;

    public float MaxHeight;

    public float SurfaceArea;

    public float CreaseLength;

    public float TotalCreaseAngle;

    public float AverageCreaseAngle;

    public float AverageSurfaceArea;

    public float BaseArea;

    /// <summary>
    /// Counts ReportProgress calls. It is reset only once per Run, so it keeps rising across
    /// structures and the reported value, step × 10 of 100, passes 100 after the tenth step.
    /// </summary>
    private int progressStep;

    /// <summary>
    /// Stores the models and the profile and creates a stopwatch that is not yet running. The flags
    /// default to false, so no phase runs until an ApplyFlags method sets them.
    /// </summary>
    public SupportGenerator(LogMessageHandler logHandler, StatusCallback statusCallback, List<StlModel> structures, MiteZa.fsettings.SupportProfile profile) : base(statusCallback, logHandler)
    {
        SetStructures(structures);
        SetSupportSettings(profile);
        SetStopwatch(new Stopwatch());
    }

    public MiteZa.fsettings.SupportProfile GetSupportSettings()
    {
        return supportSettings;
    }

    public void SetSupportSettings(MiteZa.fsettings.SupportProfile value)
    {
        supportSettings = value;
    }

    public float GetSpacing()
    {
        return spacing;
    }

    public void SetSpacing(float value)
    {
        spacing = value;
    }

    public bool GetGeneratePoints()
    {
        return generatePoints;
    }

    public void SetGeneratePoints(bool value)
    {
        generatePoints = value;
    }

    public bool GetCalculateContacts()
    {
        return calculateContacts;
    }

    public void SetCalculateContacts(bool value)
    {
        calculateContacts = value;
    }

    public bool GetGenerateSupports()
    {
        return generateSupports;
    }

    public void SetGenerateSupports(bool value)
    {
        generateSupports = value;
    }

    public List<StlModel> GetStructures()
    {
        return structures;
    }

    public void SetStructures(List<StlModel> value)
    {
        structures = value;
    }

    public StlModel GetCurrentStructure()
    {
        return currentStructure;
    }

    public void SetCurrentStructure(StlModel value)
    {
        currentStructure = value;
    }

    public Mesh2 GetSupportModel()
    {
        return supportModel;
    }

    public void SetSupportModel(Mesh2 value)
    {
        supportModel = value;
    }

    public Stopwatch GetStopwatch()
    {
        return stopwatch;
    }

    public void SetStopwatch(Stopwatch value)
    {
        stopwatch = value;
    }

    public Vector33[] GetVertexPositions()
    {
        return vertexPositions;
    }

    public void SetVertexPositions(Vector33[] value)
    {
        vertexPositions = value;
    }

    public Vector33[] GetTopVertexPositions()
    {
        return topVertexPositions;
    }

    public void SetTopVertexPositions(Vector33[] value)
    {
        topVertexPositions = value;
    }

    private GridKey[] GetGridPoints()
    {
        return gridPoints;
    }

    private void SetGridPoints(GridKey[] value)
    {
        gridPoints = value;
    }

    public string GetStatusMessage()
    {
        return statusMessage;
    }

    public void SetStatusMessage(string value)
    {
        statusMessage = value;
    }

    public long GetPointTimeMs()
    {
        return pointTimeMs;
    }

    public void SetPointTimeMs(long value)
    {
        pointTimeMs = value;
    }

    public long GetSupportTimeMs()
    {
        return supportTimeMs;
    }

    public void SetSupportTimeMs(long value)
    {
        supportTimeMs = value;
    }

    public float GetGroundLevel()
    {
        return groundLevel;
    }

    public void SetGroundLevel(float value)
    {
        groundLevel = value;
    }

    public List<SKRect> GetFootprints()
    {
        return footprints;
    }

    public void SetFootprints(List<SKRect> value)
    {
        footprints = value;
    }

    public ActionBatch GetSupportSet()
    {
        return supportSet;
    }

    public void SetSupportSet(ActionBatch value)
    {
        supportSet = value;
    }

    public DensitySource GetSupportWorker()
    {
        return supportWorker;
    }

    public void SetSupportWorker(DensitySource value)
    {
        supportWorker = value;
    }

    private bool IsOptimizerRunning()
    {
        return optimizerRunning;
    }

    private void SetOptimizerRunning(bool value)
    {
        optimizerRunning = value;
    }

    private bool IsSurfaceTaskRunning()
    {
        return surfaceTaskRunning;
    }

    private void SetSurfaceTaskRunning(bool value)
    {
        surfaceTaskRunning = value;
    }

    public float GetMainPoleDistance()
    {
        return mainPoleDistance;
    }

    public void SetMainPoleDistance(float value)
    {
        mainPoleDistance = value;
    }

    private int GetPoleSpacingCount()
    {
        return poleSpacingCount;
    }

    private void SetPoleSpacingCount(int value)
    {
        poleSpacingCount = value;
    }

    /// <summary>
    /// Returns the first group of the current structure whose name equals name with an ordinal,
    /// case-sensitive comparison, or null when none matches. CalculateContactPoints appends a point
    /// count to the names of enabled groups, so a match needs that full text. This is meaningful
    /// only after Run has set a current structure.
    /// </summary>
    public ItemLink2 FindStructureByName(string name)
    {
        NameFilter filter = new NameFilter();
        filter.targetName = name;
        return GetCurrentStructure().CriticalFeatures.GetGroups().Where<ItemLink2>(new Func<ItemLink2, bool>(filter.MatchesName)).FirstOrDefault<ItemLink2>();
    }

    /// <summary>
    /// Stores the phase flags, marks the workspace busy and starts the job. It differs from
    /// ApplyFlagsAndResume only in the argument passed to Start. Run clears the busy state when it
    /// ends.
    /// </summary>
    public void ApplyFlagsAndPause(bool points, bool contacts, bool supports)
    {
        SetGeneratePoints(points);
        SetCalculateContacts(contacts);
        SetGenerateSupports(supports);
        Workspace.SetIsBusy(true);
        Start(false);
    }

    public void ApplyFlagsAndResume(bool points, bool contacts, bool supports)
    {
        SetGeneratePoints(points);
        SetCalculateContacts(contacts);
        SetGenerateSupports(supports);
        Workspace.SetIsBusy(true);
        Start(true);
    }

    /// <summary>
    /// Processes each structure in turn. It prepares the feature bundle and cached geometry, starts
    /// the density task, derives spacing and footprints, then runs PlacePoints,
    /// CalculateContactPoints and GenerateSupports in that order, since each reads what the
    /// previous one left in CriticalFeatures. After the loop it recomputes bounds if cancelled,
    /// clears the busy state and reports completion.
    /// </summary>
    protected override void Run()
    {
        // The worker thread takes its UI culture from settings, so the resource strings in
        // progress messages follow that culture.
        Thread.CurrentThread.CurrentUICulture = Workspace.GetSettings().GetCultureInfo();
        if (Debugger.IsAttached)
        {
            DrawHub.ClearAll();
        }
        // Counters and timers start from zero once for the whole run, not once per structure.
        progressStep = 0;
        SetPointTimeMs(0L);
        SetSupportTimeMs(0L);
        foreach (StlModel fStl in GetStructures())
        {
            // Carries the bounds size and this instance into the density task started below.
            SupportWorkerStarter starter = new SupportWorkerStarter();
            starter.owner = this;
            bool flag = fStl.HasCachedBounds();
            string text = "- forcing supports (" + flag + "/" + CancelRequested;
            DrawHub.WriteDebug(text);
            // Once CancelRequested is set, every remaining structure is skipped, while the loops after this
            // one still run over all structures.
            if (CancelRequested)
            {
                continue;
            }
            SetCurrentStructure(fStl);
            // A missing bundle is created. An existing one is disposed and kept as the same
            // object, so later phases still write into it.
            if (GetCurrentStructure().CriticalFeatures == null)
            {
                GetCurrentStructure().CriticalFeatures = new SceneBundle();
            }
            else
            {
                GetCurrentStructure().CriticalFeatures.Dispose();
            }
            // First() throws InvalidOperationException when the structure has no items.
            SetSupportModel(fStl.GetItems().First());
            // Waits in 50 ms steps while the structure is busy. A cancel ends the wait early, but
            // the steps below still run for this structure.
            while (fStl.IsBusy())
            {
                DrawHub.WriteDebug("Polling print area...");
                Thread.Sleep(50);
                if (CancelRequested)
                {
                    break;
                }
            }
            // Normals are recomputed before they are cached into vertexPositions below.
            GetSupportModel().RecomputeNormals(null);
            ReportProgress(ResourceStrings.PlacingTips());
            // The model is lifted by PlaceAboveBaseAmount, with isAutoRotate set only around that
            // call, and the scene is then rebuilt. All of this happens before the cached bounds
            // are read below.
            if (GetSupportSettings().PlaceAboveBase)
            {
                Workspace.isAutoRotate = true;
                fStl.PlaceOnPlatform(GetSupportSettings().PlaceAboveBaseAmount);
                Workspace.isAutoRotate = false;
                Workspace.RebuildScene();
            }
            // With attachments present, the batch starts from BuildRemoval(true, true); otherwise
            // it starts empty. GenerateSupports adds its commands to this same batch.
            if (fStl.GetAttachments().Count > 0)
            {
                SetSupportSet(fStl.BuildRemoval(true, true));
            }
            else
            {
                SetSupportSet(new ActionBatch());
            }
            // Min corner of the cached bounds; the footprints are laid out from it.
            Vector33 ebox2 = fStl.GetCachedBounds().GetMin();
            fStl.GetCachedBounds().GetMax();
            // tipPosition holds the bounds size, not a point. It sizes the density grid and feeds
            // BaseArea, the pole distance and the footprints.
            starter.tipPosition = fStl.GetCachedBounds().GetSize();
            // The flag is set before Task.Run, so the polling loops cannot see false before the
            // task has begun.
            SetOptimizerRunning(true);
            Task.Run(new Action(starter.RunSupportWorker));
            MaxHeight = fStl.SumWeights();
            MinHeight = fStl.SumHeights();
            SurfaceArea = 0f;
            CreaseLength = 0f;
            TotalCreaseAngle = 0f;
            AverageSurfaceArea = 0f;
            AverageCreaseAngle = 0f;
            BaseArea = 0f;
            SetGroundLevel(GetCurrentStructure().GetStandingLevel());
            // One world normal per face, indexed by face number, so that hit FaceIndex values can
            // look up face orientation.
            SetVertexPositions(new Vector33[GetSupportModel().GetFaces().Length]);
            for (int num2 = 0; num2 < GetSupportModel().GetFaces().Length; num2++)
            {
                GetVertexPositions()[num2] = GetSupportModel().GetWorldNormal(GetSupportModel().GetFaces()[num2].Normal);
            }
            // World position of every vertex. Face corners index into this array when surface
            // areas are summed.
            SetTopVertexPositions(new Vector33[GetSupportModel().GetVertices().Length]);
            for (int num3 = 0; num3 < GetSupportModel().GetVertices().Length; num3++)
            {
                GetTopVertexPositions()[num3] = GetSupportModel().LocalToWorld(GetSupportModel().GetVertices()[num3]);
            }
            // Waits on both abmi() and IsBusy() in 50 ms steps; a cancel ends the wait.
            while (fStl.abmi() || fStl.IsBusy())
            {
                DrawHub.WriteDebug("Waiting for rendering and optimizer to finish...");
                Thread.Sleep(50);
                if (CancelRequested)
                {
                    break;
                }
            }
            fStl.ComputeBounds();
            // BaseArea is the XY area of the bounds size; a size of 40 × 25 gives 1000.
            BaseArea = starter.tipPosition.X * starter.tipPosition.Y;
            // The main pole distance is a sixth of Length() of tipPosition.Xy(), clamped to 3 to
            // 10 × Diameter. With Diameter 1 and Length() 90, the value 15 is cut to 10.
            float num4 = GetSupportSettings().Diameter * 3f;
            float val2 = GetSupportSettings().Diameter * 10f;
            float num5 = starter.tipPosition.Xy().Length() / 6f;
            SetMainPoleDistance(Math.Min(val2, Math.Max(num5, num4)));
            // Spacing grows with tip diameter and shrinks as Density rises. TipDiameter 0.4 and
            // Density 50 give 4 × 0.4 / 0.5 = 3.2. A Density of 0 makes the float division yield
            // infinity.
            SetSpacing(4f * GetSupportSettings().TipDiameter / (GetSupportSettings().Density / 100f));
            // Math.Round with 0 digits rounds halves to even. A distance of 10 with spacing 3.2
            // gives 3.125, which becomes 3. A distance of 1.6 gives 0.5, which rounds to 0, and
            // the next step raises that to 1, so the count is at least 1.
            SetPoleSpacingCount((int)Math.Round(GetMainPoleDistance() / GetSpacing(), 0));
            int num6;
            if (GetPoleSpacingCount() == 0)
            {
                num6 = GetPoleSpacingCount();
                SetPoleSpacingCount(num6 + 1);
            }
            SetFootprints(new List<SKRect>());
            // Without segmentation, both segment counts are written back as 1 into the shared
            // profile, and one footprint covers the bounds padded by 1 on every side. A min corner
            // of (0, 0) with size (40, 25) gives left -1, top -1, right 41 and bottom 26.
            if (!GetSupportSettings().StructureSegments)
            {
                GetSupportSettings().StructureSegmentsX = 1;
                GetSupportSettings().StructureSegmentsY = 1;
                SKRect item = new SKRect(ebox2.X - 1f, ebox2.Y - 1f, ebox2.X - 1f + starter.tipPosition.X + 2f, ebox2.Y - 1f + starter.tipPosition.Y + 2f);
                GetFootprints().Add(item);
            }
            else
            {
                // With segmentation, each cell is the size divided by the count. Cells are built
                // with Top as the larger Y and Bottom as the smaller, matching the half-open test
                // in SegmentBoundsFilter. Size X 40 with 2 segments gives cells from 0 to 20 and
                // from 20 to 40, offset by the min corner.
                float num7 = starter.tipPosition.X / (float)GetSupportSettings().StructureSegmentsX;
                float num8 = starter.tipPosition.Y / (float)GetSupportSettings().StructureSegmentsY;
                for (int num9 = 0; num9 < GetSupportSettings().StructureSegmentsX; num9++)
                {
                    for (int num10 = 0; num10 < GetSupportSettings().StructureSegmentsY; num10++)
                    {
                        float num11 = num7 * (float)num9 + ebox2.X;
                        float num12 = num8 * (float)num10 + ebox2.Y;
                        SKRect item2 = new SKRect(num11, num12 + num8, num11 + num7, num12);
                        GetFootprints().Add(item2);
                    }
                }
            }
            // Stops the stopwatch so that setup time is added to the totals. ReportProgress
            // restarts it at the next step.
            UpdateTimers();
            // ResetResults runs only before point placement. Running the contact or support phase
            // alone therefore works on the groups and items already in the bundle.
            if (GetGeneratePoints() && !CancelRequested)
            {
                ResetResults();
                PlacePoints();
            }
            if (GetCalculateContacts() && !CancelRequested)
            {
                CalculateContactPoints();
            }
            if (GetGenerateSupports() && !CancelRequested)
            {
                GenerateSupports();
            }
            KeepRunning = false;
            // On cancel, both background tasks are awaited before results are cleared, because
            // both write into state that this instance shares.
            if (CancelRequested)
            {
                while (IsSurfaceTaskRunning())
                {
                    DrawHub.WriteDebug("- WAITING FOR CANCEL ----");
                    Thread.Sleep(100);
                }
                while (IsOptimizerRunning())
                {
                    DrawHub.WriteDebug("- WAITING FOR CANCEL OPTIMIZER ----");
                    Thread.Sleep(100);
                }
                ResetResults();
                fStl.BuildRemoval(false, false);
            }
            // Grids are released only after the density task has finished, and they are not
            // released on cancel.
            while (IsOptimizerRunning())
            {
                DrawHub.WriteDebug("Waiting for optimizer to finish before releasing grids...");
                Thread.Sleep(50);
            }
            if (GetSupportWorker() != null && !CancelRequested)
            {
                GetSupportWorker().ReleaseGrids();
            }
            // The cached geometry arrays are dropped per structure. IsObstructed and
            // EvaluateContact index into them, so neither works after this point.
            SetVertexPositions(null);
            SetTopVertexPositions(null);
        }
        // On cancel, every structure has its bounds recomputed, including structures the loop
        // skipped.
        if (CancelRequested)
        {
            foreach (StlModel item4 in GetStructures())
            {
                item4.ComputeBounds();
            }
        }
        Workspace.SetIsBusy(false);
        // Supports are invalidated on every structure, whether or not it was processed.
        foreach (StlModel item5 in GetStructures())
        {
            item5.InvalidateSupports();
        }
        Finished(CancelRequested, null);
    }

    /// <summary>
    /// Empties the four lists of the current structure's bundle and zeroes both counters.
    /// Statistics such as SurfaceArea are left unchanged here.
    /// </summary>
    public void ResetResults()
    {
        GetCurrentStructure().CriticalFeatures.GetSecondaryIndexes().Clear();
        GetCurrentStructure().CriticalFeatures.GetIndexes().Clear();
        GetCurrentStructure().CriticalFeatures.GetGroups().Clear();
        GetCurrentStructure().CriticalFeatures.GetItems().Clear();
        CreaseSupportCount = 0;
        SurfaceSupportCount = 0;
    }

    /// <summary>
    /// Sets IsLabelDefault on nodes whose Id matches a group's GetId(): true if the group's size
    /// reaches the threshold, false if it is below. Surface groups compare GetWallSize() with
    /// IgnoreSmallSurfacesAmount, and crease groups compare GetLength() with
    /// IgnoreSmallCreasesAmount. With amount 2, a crease of length 1.5 disables its nodes and one
    /// of length 2 enables them. When a setting is off, that kind's nodes keep their current flag.
    /// </summary>
    public void IgnoreSmallFeatures()
    {
        foreach (ItemLink2 item in GetCurrentStructure().CriticalFeatures.GetGroups())
        {
            ElementMatcher matcher = new ElementMatcher();
            matcher.element = item;
            if (matcher.element is CriticalSurfaceItem)
            {
                CriticalSurfaceItem surface = (CriticalSurfaceItem)matcher.element;
                if (GetSupportSettings().IgnoreSmallSurfaces)
                {
                    foreach (SupportNode2 item2 in GetCurrentStructure().CriticalFeatures.GetItems().Where<SupportNode2>(matcher.surfaceFilter ?? (matcher.surfaceFilter = matcher.MatchesSurfaceElement)))
                    {
                        if (surface.GetWallSize() < GetSupportSettings().IgnoreSmallSurfacesAmount)
                        {
                            item2.IsLabelDefault = false;
                        }
                        else
                        {
                            item2.IsLabelDefault = true;
                        }
                    }
                    // A surface group ends its iteration here only when IgnoreSmallSurfaces is on.
                    // Otherwise it falls through to the crease test, which it cannot pass.
                    continue;
                }
            }
            if (matcher.element is CriticalEdgeItem && GetSupportSettings().IgnoreSmallCreases)
            {
                CriticalEdgeItem crease = (CriticalEdgeItem)matcher.element;
                foreach (SupportNode2 item3 in GetCurrentStructure().CriticalFeatures.GetItems().Where<SupportNode2>(matcher.creaseFilter ?? (matcher.creaseFilter = matcher.MatchesCreaseElement)))
                {
                    if (crease.GetLength() < GetSupportSettings().IgnoreSmallCreasesAmount)
                    {
                        item3.IsLabelDefault = false;
                    }
                    else
                    {
                        item3.IsLabelDefault = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances the step, stores the message, reports step × 10 of 100 with the current structure's
    /// label, and restarts the stopwatch so the next UpdateTimers call measures from this point.
    /// </summary>
    public void ReportProgress(string message)
    {
        progressStep++;
        SetStatusMessage(message);
        Progress(message, progressStep * 10, 100, GetCurrentStructure().GetLabel());
        GetStopwatch().Restart();
    }

    /// <summary>
    /// Stops the stopwatch and adds its elapsed time to the point total when points or contacts are
    /// enabled, and to the support total when supports are enabled. With both kinds enabled, the
    /// same span counts in both totals. A second call with no ReportProgress in between adds the
    /// same elapsed time again.
    /// </summary>
    public void UpdateTimers()
    {
        GetStopwatch().Stop();
        if (GetGeneratePoints() || GetCalculateContacts())
        {
            SetPointTimeMs(GetPointTimeMs() + GetStopwatch().ElapsedMilliseconds);
        }
        if (GetGenerateSupports())
        {
            SetSupportTimeMs(GetSupportTimeMs() + GetStopwatch().ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// Builds crease chains and starts the surface-region search. It keeps the visible, selected
    /// crease keys and records the lowest vertices. Closed chains start from those vertices, then
    /// open chains take the remaining locked keys. The surface task runs meanwhile, and its regions
    /// are appended after the crease groups once it has finished.
    /// </summary>
    public void PlacePoints()
    {
        SurfaceSupportBuilder builder = new SurfaceSupportBuilder();
        builder.generator = this;
        SetGridPoints(GetSupportModel().GetCreaseKeys().Where<GridKey>(PredicateCache.pointFilterA ?? (PredicateCache.pointFilterA = PredicateCache.Instance.IsPointFlagged)).ToArray());
        ReportProgress(ResourceStrings.CalculatingIslands());
        // FindLowestVertices works on world vertex positions. Each returned index either seeds a
        // closed chain or, if no key touches it, becomes a single point.
        GetCurrentStructure().CriticalFeatures.SetIndexes(GetSupportModel().FindLowestVertices(GetTopVertexPositions()));
        HashSet<GridKey> hashSet;
        PointIndexFilter indexFilter;
        // hashSet2 holds the candidate keys. hashSet collects the keys chains have already taken;
        // it is passed into each ChainEdges call and replaced by that call's result.
        HashSet<GridKey> hashSet2 = new HashSet<GridKey>(GetGridPoints().ToList());
        hashSet = new HashSet<GridKey>();
        // Each candidate key becomes an EdgeKey of its Column and Row for GrowFaceRegion. The set
        // is complete before the surface task starts, so the task only reads it.
        builder.surfaceKeys = new HashSet<EdgeKey>();
        foreach (GridKey item in hashSet2)
        {
            builder.surfaceKeys.Add(new EdgeKey(item.Column, item.Row));
        }
        builder.surfaceStructures = new List<ItemLink2>();
        // The surface search runs only for placements that include surfaces. Its flag is set
        // before Task.Run for the same polling reason as in Run.
        if (GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.CreasesAndSurfaces || GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.SurfacesOnly)
        {
            SetSurfaceTaskRunning(true);
            Task.Run(new Action(builder.BuildSurfaceSupports));
        }
        UpdateTimers();
        // Closed chains: for each lowest vertex, the keys touching it by Column or Row go to
        // ChainEdges with the closed flag. The resulting CriticalEdgeItem gets the chain's
        // TotalLength and the spacing, and the counter numbers its name.
        if (GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.CreasesAndSurfaces || GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.CreasesOnly)
        {
            ReportProgress(ResourceStrings.GeneratingSupports());
            foreach (int item2 in GetCurrentStructure().CriticalFeatures.GetIndexes())
            {
                indexFilter = new PointIndexFilter();
                indexFilter.pointIndex = item2;
                if (CancelRequested)
                {
                    // Returning while the surface task may still run is covered by Execute, which
                    // waits on IsSurfaceTaskRunning when CancelRequested is set.
                    return;
                }
                List<GridKey> list = hashSet2.Where(indexFilter.MatchesPointIndex).ToList();
                if (list.Count > 0)
                {
                    SupportTree tree = new SupportTree(GetCurrentStructure());
                    hashSet = tree.ChainEdges(hashSet2, list, hashSet, true, indexFilter.pointIndex);
                    float length = tree.TotalLength(GetSupportModel());
                    CreaseSupportCount++;
                    ItemLink2 crease = new CriticalEdgeItem(ResourceStrings.CreaseSupportName() + " " + CreaseSupportCount, tree, CreaseChainKind.Closed, length, GetSpacing(), GetCurrentStructure());
                    GetCurrentStructure().CriticalFeatures.GetGroups().Add(crease);
                }
                // A lowest vertex that no key touches is kept as a secondary index, and
                // CalculateContactPoints turns it into a single Point node. This happens only for
                // placements that include creases.
                if (GetGridPoints().Where(indexFilter.MatchesPointIndexOrPair).Count() == 0)
                {
                    GetCurrentStructure().CriticalFeatures.GetSecondaryIndexes().Add(indexFilter.pointIndex);
                }
            }
            UpdateTimers();
        }
        // Open chains: locked keys not already used by a closed chain are grouped, each group
        // starting from the Column of whichever remaining key First() returns.
        if (GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.CreasesAndSurfaces || GetSupportSettings().PointPlacement == MiteZa.fsettings.PointPlacement.CreasesOnly)
        {
            ReportProgress(ResourceStrings.CalculatingContacts());
            HashSet<GridKey> hashSet3 = new HashSet<GridKey>(GetGridPoints().Where(PredicateCache.pointFilterB ?? (PredicateCache.pointFilterB = PredicateCache.Instance.IsPointMarked)).ToList());
            foreach (GridKey item2 in hashSet)
            {
                hashSet3.Remove(item2);
            }
            // Nothing in this loop body removes keys, so the loop ends only once ChainEdges takes
            // keys out of hashSet3 or a cancel arrives.
            while (hashSet3.Count > 0)
            {
                PointIdFilter idFilter = new PointIdFilter();
                if (CancelRequested)
                {
                    return;
                }
                idFilter.pointId = hashSet3.First().Column;
                List<GridKey> list2 = hashSet3.Where(idFilter.MatchesPointId).ToList();
                if (list2.Count > 0)
                {
                    SupportTree tree2 = new SupportTree(GetCurrentStructure());
                    hashSet = tree2.ChainEdges(hashSet3, list2, hashSet, false, idFilter.pointId);
                    float length2 = tree2.TotalLength(GetSupportModel());
                    CreaseSupportCount++;
                    ItemLink2 item3 = new CriticalEdgeItem(ResourceStrings.CreaseSupportName() + " " + CreaseSupportCount, tree2, CreaseChainKind.Open, length2, GetSpacing(), GetCurrentStructure());
                    GetCurrentStructure().CriticalFeatures.GetGroups().Add(item3);
                }
            }
            UpdateTimers();
        }
        // Waits in 100 ms steps for the surface task; a cancel stops the wait.
        if (IsSurfaceTaskRunning())
        {
            while (IsSurfaceTaskRunning())
            {
                Thread.Sleep(100);
                DrawHub.WriteDebug("Check if cancelled when waiting for optimizer to finish..");
                if (CancelRequested)
                {
                    break;
                }
            }
        }
        // Surface groups are appended after all crease groups, so later loops over the groups meet
        // creases first.
        GetCurrentStructure().CriticalFeatures.GetGroups().AddRange(builder.surfaceStructures);
    }

    /// <summary>
    /// Turns groups into contact nodes and filters them. It clears existing nodes and totals the
    /// crease figures. Each enabled crease group, then each enabled surface group, adds nodes
    /// through CheckSupport. Secondary indexes become single nodes. Every node is then updated and
    /// validated, IgnoreSmallFeatures runs, and obstructed contacts or contacts too close to a
    /// lower one are marked.
    /// </summary>
    public void CalculateContactPoints()
    {
        GetCurrentStructure().CriticalFeatures.GetItems().Clear();
        // One flag per face, shared across all the ComputeBendEnergy calls.
        BoolBuffer buffer = new BoolBuffer(GetSupportModel().GetFaces().Length);
        foreach (ItemLink2 item in GetCurrentStructure().CriticalFeatures.GetGroups())
        {
            if (CancelRequested)
            {
                return;
            }
            if (item is CriticalEdgeItem)
            {
                CriticalEdgeItem crease = (CriticalEdgeItem)item;
                // CreaseLength accumulates ComputeBendEnergy and TotalCreaseAngle accumulates
                // GetLength for each crease group.
                CreaseLength += crease.GetEdges().ComputeBendEnergy(GetSupportModel(), buffer);
                TotalCreaseAngle += crease.GetLength();
            }
        }
        // These are float divisions, so with no crease or surface groups the averages become NaN
        // or infinity instead of throwing.
        AverageCreaseAngle = TotalCreaseAngle / CreaseSupportCount;
        AverageSurfaceArea = SurfaceArea / SurfaceSupportCount;
        ReportProgress(ResourceStrings.OptimizingSupports());
        int count;
        foreach (ItemLink2 item2 in GetCurrentStructure().CriticalFeatures.GetGroups())
        {
            if (CancelRequested)
            {
                return;
            }
            if (!(item2 is CriticalEdgeItem))
            {
                continue;
            }
            // The count added by CheckSupport is the difference in list size: 12 nodes before and
            // 20 after puts 8 in the group's name. A disabled group instead removes the nodes it
            // owns.
            if (item2.IsEnabled())
            {
                count = GetCurrentStructure().CriticalFeatures.GetItems().Count;
                item2.CheckSupport(GetSupportModel(), GetCurrentStructure().CriticalFeatures.GetItems(), GetSupportSettings());
                int num = GetCurrentStructure().CriticalFeatures.GetItems().Count - count;
                ItemLink2 obj = item2;
                obj.SetName(obj.GetName() + " " + num + " " + ResourceStrings.PointsText() + StringTable.GetString(-1394822918));
            }
            else
            {
                item2.RemoveOwnNodes(GetCurrentStructure().CriticalFeatures.GetItems());
            }
        }
        UpdateTimers();
        ReportProgress(ResourceStrings.ConnectingSupports());
        foreach (ItemLink2 item3 in GetCurrentStructure().CriticalFeatures.GetGroups())
        {
            if (CancelRequested)
            {
                return;
            }
            if (!(item3 is CriticalSurfaceItem))
            {
                continue;
            }
            if (item3.IsEnabled())
            {
                count = GetCurrentStructure().CriticalFeatures.GetItems().Count;
                item3.CheckSupport(GetSupportModel(), GetCurrentStructure().CriticalFeatures.GetItems(), GetSupportSettings());
                int num2 = GetCurrentStructure().CriticalFeatures.GetItems().Count - count;
                ItemLink2 obj2 = item3;
                obj2.SetName(obj2.GetName() + " " + num2 + " " + ResourceStrings.PointsText() + StringTable.GetString(-1394822918));
            }
            else
            {
                item3.RemoveOwnNodes(GetCurrentStructure().CriticalFeatures.GetItems());
            }
        }
        UpdateTimers();
        foreach (int item4 in GetCurrentStructure().CriticalFeatures.GetSecondaryIndexes())
        {
            if (CancelRequested)
            {
                return;
            }
            // Each secondary index becomes a Point node at that vertex, using its vertex normal,
            // an empty Guid and the current list count as its index, so indexes follow insertion
            // order.
            SupportNode2 node = new SupportNode2(GetCurrentStructure(), GetSupportModel().GetVertices()[item4], GetSupportModel().GetVertexNormal(item4), PlacementKind.Point, Guid.Empty, GetCurrentStructure().CriticalFeatures.GetItems().Count);
            GetCurrentStructure().CriticalFeatures.GetItems().Add(node);
        }

        // Every node gets world positions, profile values and a machine-bounds check before the
        // passes below read WorldRoot and TopPoint.
        foreach (SupportNode2 item5 in GetCurrentStructure().CriticalFeatures.GetItems())
        {
            item5.UpdateWorldPositions(GetSupportModel());
            item5.ApplyProfile(GetSupportSettings());
            item5.ValidateBounds(Workspace.GetMachine());
        }
        // Runs only after all nodes exist, because it sets the IsLabelDefault flags that the
        // closeness pass and GenerateSupports filter on.
        IgnoreSmallFeatures();
        ReportProgress(ResourceStrings.CalculatingOverhangs());
        // Only critical-kind nodes are ray-tested. IsObstructed needs vertexPositions, which is
        // still set at this point.
        foreach (SupportNode2 item6 in GetCurrentStructure().CriticalFeatures.GetItems().Where<SupportNode2>(PredicateCache.contactFilterA ?? (PredicateCache.contactFilterA = PredicateCache.Instance.IsContactActive)))
        {
            if (IsObstructed(item6))
            {
                item6.SetCustomText("collision");
            }
        }

        int num3 = 0;
        // Closeness pass over non-Internal nodes in ascending root height. For each enabled
        // candidate, the first enabled non-Internal other node at or below it whose root lies
        // within 0.9 × spacing decides one mark, then the inner search stops. Because the
        // neighbour is never above the candidate, the height comparisons mark the candidate unless
        // both heights are equal.
        foreach (SupportNode2 item7 in GetCurrentStructure().CriticalFeatures.GetItems().Where<SupportNode2>(PredicateCache.contactFilterB ?? (PredicateCache.contactFilterB = PredicateCache.Instance.IsNotSingleFoot)).OrderBy(PredicateCache.contactKeyA ?? (PredicateCache.contactKeyA = PredicateCache.Instance.ContactHeight)))
        {
            CreaseCandidate candidate = new CreaseCandidate();
            candidate.candidate = item7;
            if (CancelRequested)
            {
                return;
            }
            if (!candidate.candidate.IsLabelDefault)
            {
                continue;
            }
            // num4 is the square of 0.9 × spacing and is compared with LengthSquared() of the root
            // difference. With spacing 3.2 it is 2.88², about 8.29.
            float num4 = 0.9f * GetSpacing() * (0.9f * GetSpacing());
            foreach (SupportNode2 item8 in GetCurrentStructure().CriticalFeatures.GetItems().Where<SupportNode2>(candidate.nearbyFilter ?? (candidate.nearbyFilter = candidate.IsNearbyBelow)))
            {
                if (!((item8.WorldRoot - candidate.candidate.WorldRoot).LengthSquared() < num4))
                {
                    continue;
                }
                num3++;
                // Mark priority: a critical node beats a non-critical one, then a non-Custom node
                // beats a Custom one, then the lower root wins. The losing node of the pair gets
                // the text.
                if (item8.IsCriticalKind() && candidate.candidate.IsCriticalKind())
                {
                    if (candidate.candidate.WorldRoot.Z > item8.WorldRoot.Z)
                    {
                        candidate.candidate.SetCustomText("too close 1");
                    }
                    else
                    {
                        item8.SetCustomText("too close 1");
                    }
                }
                else if (item8.IsCriticalKind() && !candidate.candidate.IsCriticalKind())
                {
                    candidate.candidate.SetCustomText("too close 2");
                }
                else if (!item8.IsCriticalKind() && candidate.candidate.IsCriticalKind())
                {
                    item8.SetCustomText("too close 3");
                }
                else if (candidate.candidate.Kind == PlacementKind.Custom && item8.Kind != PlacementKind.Custom)
                {
                    candidate.candidate.SetCustomText("customsupport");
                }
                else if (candidate.candidate.Kind != PlacementKind.Custom && item8.Kind == PlacementKind.Custom)
                {
                    item8.SetCustomText("customsupport");
                }
                else if (candidate.candidate.WorldRoot.Z > item8.WorldRoot.Z)
                {
                    candidate.candidate.SetCustomText("below other supp");
                }
                else
                {
                    item8.SetCustomText("below other supp");
                }
                break;
            }
        }
        UpdateTimers();
        Progress(ResourceStrings.SupportPointsCalculatedIn() + " " + GetPointTimeMs() + "ms", 100, 100, GetCurrentStructure().GetLabel());
    }

    /// <summary>
    /// Casts from 0.01 below WorldRoot toward TopPoint and tests only the hit with the smallest
    /// GetDistance(). With no hit, the contact is not obstructed.
    /// </summary>
    public bool IsObstructed(SupportNode2 node)
    {
        // The 0.01 offset is along negative Z, not along the ray.
        Vector33 origin = node.WorldRoot + new Vector33(0f, 0f, -0.01f);
        Vector33 direction = node.TopPoint - node.WorldRoot;
        Frame ray = new Frame(origin, direction.Normalized());
        List<HitTestContext> list = GetCurrentStructure().GetCollisionTree().Raycast(ray, GetSupportModel());
        if (list.Count > 0)
        {
            HitTestContext first = list.OrderBy(PredicateCache.heightKeyA ?? (PredicateCache.heightKeyA = PredicateCache.Instance.HeightOf)).FirstOrDefault();
            // A positive dot product between the hit face's world normal and the ray's GetSize()
            // means the face is turned the same way as the ray.
            if (Vector33.Dot(GetVertexPositions()[first.FaceIndex], ray.GetSize()) > 0f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds support objects from enabled contacts. After waiting for the density grid, it
    /// refreshes the enabled nodes and evaluates them in parallel. For each footprint it takes the
    /// enabled, unhidden nodes and queues commands for the chosen structure type. It then executes
    /// the batch once and, if enabled, adds a base plate as a separate command.
    /// </summary>
    public void GenerateSupports()
    {
        // The density grid must be built before EvaluateContact calls IntersectSegment. A cancel
        // ends the wait early.
        if (IsOptimizerRunning())
        {
            ReportProgress("- Waiting for optimizer to finish...");
            while (IsOptimizerRunning())
            {
                DrawHub.WriteDebug("waiting for optimizer to finish...4");
                Thread.Sleep(100);
                if (CancelRequested)
                {
                    break;
                }
            }
            UpdateTimers();
        }
        else
        {
            DrawHub.WriteDebug("Optimizer already done, ready to place internal supports...");
        }
        GetCurrentStructure().DeselectByFlags(0u);
        // A fresh bag for this structure. EvaluateContact adds to it from several threads.
        Bridges = new ConcurrentBag<PoleSegment>();
        foreach (SupportNode2 node in GetCurrentStructure().CriticalFeatures.GetItems().Where(PredicateCache.contactFilterD ?? (PredicateCache.contactFilterD = PredicateCache.Instance.IsContactEnabledAlt)))
        {
            if (CancelRequested)
            {
                return;
            }
            node.UpdateWorldPositions(GetSupportModel());
            node.ApplyProfile(GetSupportSettings());
        }
        ReportProgress(ResourceStrings.CalculatingSupportPoints());
        // EvaluateContact runs concurrently, one call per node. Apart from calls on its own node,
        // its only write to shared state is to Bridges.
        Parallel.ForEach(GetCurrentStructure().CriticalFeatures.GetItems().Where(PredicateCache.contactFilterE ?? (PredicateCache.contactFilterE = PredicateCache.Instance.IsContactEnabledFlag)).ToList(), new Action<SupportNode2>(EvaluateContact));
        // With internal supports off, collapsed nodes other than Internal ones get a marking text.
        if (!GetSupportSettings().InternalSupports)
        {
            foreach (SupportNode2 item in GetCurrentStructure().CriticalFeatures.GetItems())
            {
                if (item.IsCollapsed && item.Kind != PlacementKind.Internal)
                {
                    item.SetCustomText("--- no internal support ----");
                }
            }
        }
        UpdateTimers();
        ReportProgress(ResourceStrings.GeneratingInternalSupports());
        foreach (SKRect item2 in GetFootprints())
        {
            SegmentBoundsFilter boundsFilter = new SegmentBoundsFilter();
            boundsFilter.bounds = item2;
            if (CancelRequested)
            {
                return;
            }
            // Free contacts are enabled and not hidden, so nodes that EvaluateContact hid into
            // Bridges are left out. The list is rebuilt for each footprint. Without segmentation
            // there is one footprint and no bounds filter.
            List<SupportNode2> list = GetCurrentStructure().CriticalFeatures.GetItems().Where(new Func<SupportNode2, bool>(PredicateCache.Instance.IsFreeContact)).ToList();
            if (GetSupportSettings().StructureSegments)
            {
                list = list.Where(boundsFilter.IsInsideBounds).ToList();
            }
            if (list.Count == 0)
            {
                continue;
            }
            // Split scaffolding builds one splitter over the footprint's nodes and the bridges. It
            // highlights intersections within twice the grid cell size, resolves them, and adds
            // the splitter to the batch.
            if (GetSupportSettings().SupportStructureType == MiteZa.fsettings.SupportStructureType.SplitScaffolding)
            {
                ReportProgress(ResourceStrings.GeneratingLatticeSupports());
                MiteZa.objects.FSupportLatticeSplitSettings fSupportLatticeSplitSettings = (MiteZa.objects.FSupportLatticeSplitSettings)Workspace.GetSupportProfile().SupportLatticeSplitSetting.CreateInstance();
                fSupportLatticeSplitSettings.Diameter = GetSupportSettings().Diameter;
                fSupportLatticeSplitSettings.DiameterScaleFactor = GetSupportSettings().DiameterWideningFactor;
                fSupportLatticeSplitSettings.DiameterTop = GetSupportSettings().TipDiameter;
                fSupportLatticeSplitSettings.FootHeight = GetSupportSettings().FootHeight;
                fSupportLatticeSplitSettings.MainPoleDistance = GetMainPoleDistance();
                fSupportLatticeSplitSettings.Density = GetSpacing();
                fSupportLatticeSplitSettings.UseAbsoluteFootDiameters = GetSupportSettings().FootAbsoluteFootSizes;
                fSupportLatticeSplitSettings.DiameterFootBottom = GetSupportSettings().FootDiameterBottom;
                fSupportLatticeSplitSettings.DiameterFootTop = GetSupportSettings().FootDiameterTop;
                fSupportLatticeSplitSettings.TopJointThicknessMultiplier = GetSupportSettings().TopBeamJointMultiplier;
                fSupportLatticeSplitSettings.TipContactDepth = GetSupportSettings().TipContactDepth;
                fSupportLatticeSplitSettings.TipBeamDiameter = GetSupportSettings().TipBeamDiameter;
                SupportLatticeSplitter obj = new SupportLatticeSplitter("L", GetCurrentStructure(), fSupportLatticeSplitSettings);
                obj.GenerateSupports(list, Bridges.ToList(), GetSupportWorker());
                UpdateTimers();
                ReportProgress(ResourceStrings.SplittingLatticeSupports());
                obj.HighlightIntersections(GetSupportWorker(), true, 2f * GetSupportWorker().GetCellSize(), false);
                obj.ResolveIntersections(GetSupportWorker());
                obj.DeselectAll();
                GetSupportSet().Add(new AddSupportCommand(GetCurrentStructure(), obj));
                UpdateTimers();
                continue;
            }
            // Single poles: an uncollapsed node becomes a pole from root to tip. A collapsed node
            // with foot points becomes a TreeSupport through SortedPoints. A collapsed node
            // without points adds nothing.
            if (GetSupportSettings().SupportStructureType == MiteZa.fsettings.SupportStructureType.SinglePoles)
            {
                foreach (SupportNode2 item3 in list)
                {
                    if (CancelRequested)
                    {
                        return;
                    }
                    if (!item3.IsCollapsed)
                    {
                        MiteZa.objects.FSupportSingleSettings fSupportSingleSettings = (MiteZa.objects.FSupportSingleSettings)Workspace.GetSupportProfile().SupportSingleSetting.CreateInstance();
                        fSupportSingleSettings.DiameterBottom = GetSupportSettings().Diameter;
                        fSupportSingleSettings.DiameterTop = GetSupportSettings().TipDiameter;
                        fSupportSingleSettings.DiameterMiddle = GetSupportSettings().Diameter;
                        fSupportSingleSettings.FootHeight = GetSupportSettings().FootHeight;
                        fSupportSingleSettings.DiameterFootBottom = GetSupportSettings().FootDiameterBottom;
                        fSupportSingleSettings.DiameterFootTop = GetSupportSettings().FootDiameterTop;
                        fSupportSingleSettings.TipBeamDiameter = GetSupportSettings().TipBeamDiameter;
                        fSupportSingleSettings.TipContactDepth = GetSupportSettings().TipContactDepth;
                        SingleSupport insertobject = new SingleSupport(GetCurrentStructure(), item3.WorldRoot, item3.WorldTip, true, fSupportSingleSettings);

                        GetSupportSet().Add(new AddSupportCommand(GetCurrentStructure(), insertobject));
                        continue;
                    }
                    if (item3.SortedPoints.Count <= 0)
                    {
                        continue;
                    }
                    MiteZa.objects.FSupportInternalSettings fSupportInternalSettings = (MiteZa.objects.FSupportInternalSettings)Workspace.GetSupportProfile().SupportInternalSetting.CreateInstance();
                    fSupportInternalSettings.DiameterBottom = GetSupportSettings().Diameter;
                    fSupportInternalSettings.DiameterTop = GetSupportSettings().TipDiameter;
                    fSupportInternalSettings.DiameterMiddle = GetSupportSettings().Diameter;
                    fSupportInternalSettings.TipBeamDiameter = GetSupportSettings().TipBeamDiameter;
                    fSupportInternalSettings.TipContactDepth = GetSupportSettings().TipContactDepth;
                    fSupportInternalSettings.TipFootBeamDiameter = GetSupportSettings().TipBeamDiameter;
                    fSupportInternalSettings.DiameterBottom = GetSupportSettings().TipBeamDiameter * 1.2f;
                    // One (0, 0, -1) vector is passed for each sorted point.
                    List<Vector33> list2 = new List<Vector33>();
                    foreach (Vector33 point in item3.SortedPoints)
                    {
                        list2.Add(new Vector33(0f, 0f, -1f));
                    }
                    TreeSupport insertobject2 = new TreeSupport("L", GetCurrentStructure(), item3.WorldRoot, item3.WorldTip, item3.SortedPoints, list2, fSupportInternalSettings);
                    GetSupportSet().Add(new AddSupportCommand(GetCurrentStructure(), insertobject2));
                }
                continue;
            }
            // Lattice: one LatticeObject is built from the WorldRoot and WorldTip of every node in
            // the footprint.
            if (GetSupportSettings().SupportStructureType == MiteZa.fsettings.SupportStructureType.Lattice)
            {
                MiteZa.objects.FSupportLatticeSettings fSupportLatticeSettings = (MiteZa.objects.FSupportLatticeSettings)Workspace.GetSupportProfile().SupportLatticeSetting.CreateInstance();
                fSupportLatticeSettings.Diameter = GetSupportSettings().Diameter;
                fSupportLatticeSettings.DiameterTop = GetSupportSettings().TipDiameter;
                fSupportLatticeSettings.FootHeight = GetSupportSettings().FootHeight;
                fSupportLatticeSettings.DiameterFootBottom = GetSupportSettings().FootDiameterBottom;
                fSupportLatticeSettings.DiameterFootTop = GetSupportSettings().FootDiameterTop;
                fSupportLatticeSettings.TipBeamDiameter = GetSupportSettings().TipBeamDiameter;
                fSupportLatticeSettings.TipContactDepth = GetSupportSettings().TipContactDepth;
                LatticeObject insertobject3 = new LatticeObject("L", list.Select<SupportNode2, Vector33>(PredicateCache.tipSelectorA ?? (PredicateCache.tipSelectorA = PredicateCache.Instance.ContactPosition)).ToList(), list.Select<SupportNode2, Vector33>(PredicateCache.tipSelectorB ?? (PredicateCache.tipSelectorB = PredicateCache.Instance.ContactTop)).ToList(), GetCurrentStructure(), fSupportLatticeSettings);
                GetSupportSet().Add(new AddSupportCommand(GetCurrentStructure(), insertobject3));
            }
        }
        // All queued commands, including any removal queued in Run, execute in one call after
        // every footprint has been processed.
        Workspace.Scene.ExecuteCommand(GetSupportSet(), false);
        // The base plate runs as its own command with the second argument true, unlike the batch.
        if (GetSupportSettings().FootAddBaseplate)
        {
            ReportProgress(ResourceStrings.CalculatingContactPoints());
            MiteZa.objects.FSupportBasePlateSetting fSupportBasePlateSetting = (MiteZa.objects.FSupportBasePlateSetting)Workspace.GetSupportProfile().SupportBasePlateSetting.CreateInstance();
            fSupportBasePlateSetting.Height = GetSupportSettings().FootHeight;
            BasePlateSupport obj2 = new BasePlateSupport(ResourceStrings.BasePlateName(), GetCurrentStructure(), fSupportBasePlateSetting);
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(GetCurrentStructure(), obj2), true);
            UpdateTimers();
        }
        DrawHub.WriteDebug("<-- SUPPORTS DONE: " + GetSupportTimeMs() + "ms");
        Progress(ResourceStrings.SupportsGeneratedIn() + " " + GetSupportTimeMs() + "ms", 100, 100, GetCurrentStructure().GetLabel());
    }

    /// <summary>
    /// Decides how one contact is supported and records the outcome on the node. It checks in order
    /// for a root too close to the standing level, a collision or a surface between root and top,
    /// and a blocked path to the top, trying four shifted tops. Then it looks below the top: with
    /// nothing there, BasePoint goes to ground level; with a surface too close, the contact gets a
    /// prop or a mark; with a usable surface, the node is collapsed onto it with foot points.
    /// </summary>
    private void EvaluateContact(SupportNode2 node)
    {
        ContactDistanceHelper helper = new ContactDistanceHelper();
        helper.contact = node;
        if (CancelRequested)
        {
            return;
        }
        // Contacts less than TopBeamLength above GetStandingLevel() get no structure of their own. They are
        // hidden, and a vertical pole down to z = GetStandingLevel() goes into Bridges. A root at z 3 with
        // TopBeamLength 5 and GetStandingLevel() 0 gives a bridge from 3 down to 0.
        if (helper.contact.WorldRoot.Z - GetCurrentStructure().GetStandingLevel() < GetSupportSettings().TopBeamLength)
        {
            helper.contact.IsHidden = true;
            Bridges.Add(new PoleSegment(helper.contact.WorldRoot, new Vector33(helper.contact.WorldRoot.X, helper.contact.WorldRoot.Y, GetCurrentStructure().GetStandingLevel())));
            return;
        }
        Vector33 direction = helper.contact.TopPoint - helper.contact.WorldRoot;
        // The ray starts 0.01 along the root-to-top direction from the root.
        Frame ray = new Frame(helper.contact.WorldRoot + direction.Normalized() * 0.01f, direction.Normalized());
        List<HitTestContext> list = GetCurrentStructure().GetCollisionTree().Raycast(ray, GetSupportModel());
        if (list.Count > 0)
        {
            HitTestContext firstHit = list.OrderBy(PredicateCache.heightKeyB ?? (PredicateCache.heightKeyB = PredicateCache.Instance.HeightOfAlt)).FirstOrDefault();
            if (Vector33.Dot(GetVertexPositions()[firstHit.FaceIndex], ray.GetSize()) > 0f)
            {
                helper.contact.SetCustomText("collision");
                return;
            }
            // A hit nearer to the root than the top is means the model lies between them; for
            // example, a hit at distance 3 when the top is 5 away.
            float num = (helper.contact.WorldRoot - firstHit.GetHitPoint()).Length();
            if (num < direction.Length())
            {
                helper.contact.SetCustomText("support too close below");
                return;
            }
        }
        Vector33 offset = helper.contact.TopPoint - helper.contact.WorldRoot;
        Vector33 unit = offset.Normalized();
        // The path check starts 2 tip diameters along the direction and passes a clearance of 1.4
        // × TipDiameter to the density grid. TipDiameter 0.4 gives a start offset of 0.8 and a
        // clearance of 0.56.
        Vector33 start = helper.contact.WorldRoot + unit * GetSupportSettings().TipDiameter * 2f;
        if (GetSupportWorker().IntersectSegment(start, helper.contact.TopPoint, GetSupportSettings().TipDiameter * 1.4f))
        {
            List<Vector33> list2 = new List<Vector33>();
            // Fallback tops lie TopBeamLength / 5 away along +X, +Y, -X and -Y, tried in that
            // order; with TopBeamLength 5 each is 1 unit off. The first free one replaces both
            // TopPoint and TopPointCopy.
            Vector33 stepX = new Vector33(GetSupportSettings().TopBeamLength / 5f, 0f, 0f);
            Vector33 stepY = new Vector33(0f, GetSupportSettings().TopBeamLength / 5f, 0f);
            list2.Add(helper.contact.TopPoint + stepX);
            list2.Add(helper.contact.TopPoint + stepY);
            list2.Add(helper.contact.TopPoint - stepX);
            list2.Add(helper.contact.TopPoint - stepY);
            bool flag = false;
            foreach (Vector33 item in list2)
            {
                offset = item - helper.contact.WorldRoot;
                unit = offset.Normalized();
                start = helper.contact.WorldRoot + unit * GetSupportSettings().TipDiameter * 2f;
                if (!GetSupportWorker().IntersectSegment(start, item, GetSupportSettings().TipDiameter * 1.4f))
                {
                    helper.contact.TopPointCopy = item;
                    helper.contact.TopPoint = item;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                helper.contact.SetCustomText("no free support path");
                return;
            }
        }
        bool flag2 = false;
        // Casts straight down from the top. flag2 records whether anything below was hit.
        List<HitTestContext> list3 = GetCurrentStructure().GetCollisionTree().Raycast(new Frame(helper.contact.TopPoint, -1f * Vector33.UnitZ), GetSupportModel());
        if (list3 != null && list3.Count > 0)
        {
            flag2 = true;
            HitTestContext baseHit = list3.OrderBy(PredicateCache.heightKeyC ?? (PredicateCache.heightKeyC = PredicateCache.Instance.HeightOfB)).FirstOrDefault();
            // The nearest hit's face normal is tested against GetSize() of the earlier root-to-top
            // ray.
            if (Vector33.Dot(GetVertexPositions()[baseHit.FaceIndex], ray.GetSize()) > 0f)
            {
                helper.contact.SetCustomText("supp obstructed by cubes");
                return;
            }
            Vector33 basePoint = GetSupportModel().LocalToWorld(baseHit.GetLocalPoint());
            offset = basePoint - helper.contact.TopPoint;
            float num2 = offset.Length();
            int num3 = 0;
            // A drop shorter than InternalSupportsLowerBorder, or a base below z -1000, ends here.
            // The contact gets either a prop bridge or a mark, and it returns without setting
            // BasePoint.
            if (num2 < GetSupportSettings().InternalSupportsLowerBorder || basePoint.Z < -1000f)
            {
                bool flag3 = false;
                // A prop is tried only for a short drop onto a base above z 0 with props enabled.
                // It casts down from just under the root and checks a segment from 2 tip diameters
                // below the root to 2 tip diameters above the hit, with clearance 0.6 ×
                // TipDiameter. The prop is added only when internal supports are on or the node is
                // Internal.
                if (num2 < GetSupportSettings().InternalSupportsLowerBorder && basePoint.Z > 0f && GetSupportSettings().InternalSupportsLowerBorderProps)
                {
                    Frame ray2 = new Frame(helper.contact.WorldRoot + new Vector33(0f, 0f, -0.01f), -1f * Vector33.UnitZ);
                    List<HitTestContext> list4 = GetCurrentStructure().GetCollisionTree().Raycast(ray2, GetSupportModel());
                    if (list4 != null && list4.Count > 0)
                    {
                        HitTestContext propHit = list4.OrderBy(PredicateCache.heightKeyD ?? (PredicateCache.heightKeyD = PredicateCache.Instance.HeightOfC)).FirstOrDefault();
                        Vector33 propStart = helper.contact.WorldRoot + new Vector33(0f, 0f, -2f * GetSupportSettings().TipDiameter);
                        Vector33 propEnd = propHit.GetHitPoint() + new Vector33(0f, 0f, 2f * GetSupportSettings().TipDiameter);
                        if (!GetSupportWorker().IntersectSegment(propStart, propEnd, 1.2f * GetSupportSettings().TipDiameter / 2f) && (GetSupportSettings().InternalSupports || helper.contact.Kind == PlacementKind.Internal))
                        {
                            Bridges.Add(new PoleSegment(helper.contact.WorldRoot, propHit.GetHitPoint()));
                            helper.contact.IsHidden = true;
                            flag3 = true;
                        }
                    }
                }
                if (!flag3)
                {
                    helper.contact.SetCustomText("supp too low, very close to cube bottom");
                }
                return;
            }
            // Otherwise the node is collapsed onto the model. BasePoint sits 3 × Diameter above
            // the surface hit, and foot targets lie 3 × Diameter from the hit along ±X and ±Y,
            // plus the hit itself. With Diameter 1, BasePoint is 3 above the hit and the side
            // targets are 3 away.
            helper.contact.BasePoint = basePoint;
            helper.contact.IsCollapsed = true;
            float num4 = 0f;
            helper.contact.BasePoint.Z += GetSupportSettings().Diameter * 3f;
            num3 = GetSupportSettings().InternalSupportFeetCount;
            num4 = GetSupportSettings().Diameter * 3f;
            List<Vector33> list5 = new List<Vector33>();
            // With one foot, the straight-down target is tried first; with more feet it is tried
            // last. A foot count of 0 or less adds no targets.
            if (GetSupportSettings().InternalSupportFeetCount == 1)
            {
                list5.Add(basePoint + new Vector33(0f, 0f, 0f));
                list5.Add(basePoint + new Vector33(0f, num4, 0f));
                list5.Add(basePoint + new Vector33(0f, 0f - num4, 0f));
                list5.Add(basePoint + new Vector33(num4, 0f, 0f));
                list5.Add(basePoint + new Vector33(0f - num4, 0f, 0f));
            }
            else if (GetSupportSettings().InternalSupportFeetCount > 1)
            {
                list5.Add(basePoint + new Vector33(0f, num4, 0f));
                list5.Add(basePoint + new Vector33(0f, 0f - num4, 0f));
                list5.Add(basePoint + new Vector33(num4, 0f, 0f));
                list5.Add(basePoint + new Vector33(0f - num4, 0f, 0f));
                list5.Add(basePoint + new Vector33(0f, 0f, 0f));
            }
            List<Vector33> list6 = new List<Vector33>();
            Vector33 footPoint = default(Vector33);
            foreach (Vector33 item2 in list5)
            {
                // Each target is reached by a ray from BasePoint, and the nearest hit is kept if
                // its distance is under 1.2 × the target distance. For the straight-down target at
                // distance 3, a hit up to 3.6 away is accepted; a side target at about 4.24 allows
                // about 5.09. Collection stops once the foot count is reached.
                Frame ray3 = new Frame(helper.contact.BasePoint, item2 - helper.contact.BasePoint);
                List<HitTestContext> list7 = GetCurrentStructure().GetCollisionTree().Raycast(ray3, GetSupportModel());
                if (list7.Count > 0)
                {
                    HitTestContext footHit = list7.OrderBy(PredicateCache.heightKeyE ?? (PredicateCache.heightKeyE = PredicateCache.Instance.HeightOfD)).FirstOrDefault();
                    footPoint = GetSupportModel().LocalToWorld(footHit.GetLocalPoint());
                    offset = footPoint - helper.contact.BasePoint;
                    float adld = offset.Length();
                    offset = item2 - helper.contact.BasePoint;
                    if (adld / offset.Length() < 1.2f)
                    {
                        list6.Add(footPoint);
                    }
                }
                if (list6.Count == num3)
                {
                    break;
                }
            }
            // Feet are stored nearest to BasePoint first.
            list6 = list6.OrderBy(new Func<Vector33, float>(helper.DistanceFromBase)).ToList();
            helper.contact.SortedPoints.AddRange(list6);
        }
        // With nothing below the top, the base is the top projected straight down to the ground
        // level.
        if (!flag2)
        {
            helper.contact.BasePoint = new Vector33(helper.contact.TopPoint.X, helper.contact.TopPoint.Y, GetGroundLevel());
        }
    }

    /// <summary>
    /// Captures one contact so that DistanceFromBase can serve as the sort key for its foot points.
    /// </summary>
    private sealed class ContactDistanceHelper
    {
        public SupportNode2 contact;

        internal float DistanceFromBase(Vector33 point)
        {
            return (point - contact.BasePoint).Length();
        }
    }

    private sealed class SupportWorkerStarter
    {
        public Vector33 tipPosition;

        public SupportGenerator owner;

        /// <summary>
        /// Builds the density grid with a cell size of the largest bounds dimension / 60; a size of
        /// (30, 45, 90) gives 1.5. An exception from Build is logged, and the running flag is
        /// cleared whether Build succeeds or throws, so the waiting loops can proceed.
        /// </summary>
        internal void RunSupportWorker()
        {
            float val = tipPosition.X;
            if (tipPosition.Y > val)
            {
                val = tipPosition.Y;
            }
            if (tipPosition.Z > val)
            {
                val = tipPosition.Z;
            }
            owner.SetSupportWorker(new DensitySource(owner.GetSupportModel(), val / 60f, false, 0f));
            try
            {
                owner.GetSupportWorker().Build();
            }
            catch (Exception ex)
            {
                DrawHub.WriteDebug("FAILED TO INIT Optimizer (probably crashed object):" + ex.Message);
            }
            owner.SetOptimizerRunning(false);
        }
    }

    /// <summary>
    /// Matches keys whose Column or Row equals pointId, gathering the keys of one open chain.
    /// </summary>
    private sealed class PointIdFilter
    {
        public int pointId;

        internal bool MatchesPointId(GridKey point)
        {
            return point.Column == pointId || point.Row == pointId;
        }
    }

    /// <summary>
    /// State for the surface-region task: the owning generator, the EdgeKey set passed to
    /// GrowFaceRegion, and the list the task fills for PlacePoints to append.
    /// </summary>
    private sealed class SurfaceSupportBuilder
    {
        public SupportGenerator generator;

        public HashSet<EdgeKey> surfaceKeys;

        public List<ItemLink2> surfaceStructures;

        /// <summary>
        /// Walks the entries of GetFaces(), growing a region from each unvisited entry that passes the
        /// angle test and marking all of its members visited, so each entry belongs to at most one
        /// region. This runs on a worker task, and every exit clears SurfaceTaskRunning, which
        /// Execute and PlacePoints poll.
        /// </summary>
        internal void BuildSurfaceSupports()
        {
            bool[] array = new bool[generator.GetSupportModel().GetFaces().Length];
            for (int num = 0; num < generator.GetSupportModel().GetFaces().Length; num++)
            {
                if (generator.CancelRequested)
                {
                    generator.SetSurfaceTaskRunning(false);
                    return;
                }
                if (array[num])
                {
                    continue;
                }
                array[num] = true;
                // Entries whose acos of z, in degrees, is at most 180 - GetCriticalAngle() are skipped. With
                // GetCriticalAngle() at 30, z must be below about -0.866 to start a region.
                if (MathHelper.SafeAcos(generator.GetVertexPositions()[num].Z) * 180f / (float)Math.PI <= 180f - Workspace.GetCriticalAngle())
                {
                    continue;
                }
                // GrowFaceRegion starts at this face with surfaceKeys. Every face it returns is
                // marked visited, so no later iteration starts a region from it.
                Mesh2.FaceRegion region = generator.GetSupportModel().GrowFaceRegion(num, surfaceKeys);
                foreach (int face in region.GetRegionFaces())
                {
                    array[face] = true;
                }
                // The counter numbers the item's name and later divides SurfaceArea for the
                // average.
                generator.SurfaceSupportCount++;
                // Region area is the sum of ComputeArea over its faces, fed the three corner world
                // positions and the face's world normal. The sum is added to SurfaceArea and
                // stored on the CriticalSurfaceItem.
                float num2 = 0f;
                foreach (int current2 in region.GetRegionFaces())
                {
                    num2 += generator.GetSupportModel().GetFaces()[current2].ComputeArea(generator.GetTopVertexPositions()[generator.GetSupportModel().GetFaces()[current2].Vertices[0]], generator.GetTopVertexPositions()[generator.GetSupportModel().GetFaces()[current2].Vertices[1]], generator.GetTopVertexPositions()[generator.GetSupportModel().GetFaces()[current2].Vertices[2]], generator.GetVertexPositions()[current2]);
                }
                generator.SurfaceArea += num2;
                string text = ResourceStrings.SupportsName();
                CriticalSurfaceItem item = new CriticalSurfaceItem(text + " " + generator.SurfaceSupportCount, generator.GetSpacing(), region, num2, generator.GetSupportSettings().PointSampling, generator.GetCurrentStructure());
                surfaceStructures.Add(item);
            }
            generator.SetSurfaceTaskRunning(false);
        }
    }

    /// <summary>
    /// Delegates and sort keys shared by the LINQ queries. Each static field is filled from the
    /// singleton's method on first use and reused after that; the methods themselves are plain
    /// field reads.
    /// </summary>
    private sealed class PredicateCache
    {
        public static Func<GridKey, bool> pointFilterA;

        public static Func<GridKey, bool> pointFilterB;

        public static Func<SupportNode2, bool> contactFilterA;

        public static Func<SupportNode2, bool> contactFilterB;

        public static Func<SupportNode2, float> contactKeyA;

        public static Func<HitTestContext, float> heightKeyA;

        public static Func<SupportNode2, bool> contactFilterC;

        public static Func<SupportNode2, bool> contactFilterD;

        public static Func<SupportNode2, bool> contactFilterE;

        public static Func<HitTestContext, float> heightKeyB;

        public static Func<HitTestContext, float> heightKeyC;

        public static Func<HitTestContext, float> heightKeyD;

        public static Func<HitTestContext, float> heightKeyE;

        public static Func<SupportNode2, bool> contactFilterF;

        public static Func<SupportNode2, bool> contactFilterG;

        public static Func<SupportNode2, Vector33> tipSelectorA;

        public static Func<SupportNode2, Vector33> tipSelectorB;

        public static readonly PredicateCache Instance = new PredicateCache();

        internal bool IsPointFlagged(GridKey point)
        {
            return point.IsVisible && point.IsSelected;
        }

        internal bool IsPointMarked(GridKey point)
        {
            return point.IsLocked;
        }

        internal bool IsContactActive(SupportNode2 node)
        {
            return node.IsCriticalKind();
        }

        internal bool IsNotSingleFoot(SupportNode2 node)
        {
            // Keeps Internal nodes out of the closeness pass.
            return node.Kind != PlacementKind.Internal;
        }

        internal float ContactHeight(SupportNode2 node)
        {
            return node.WorldRoot.Z;
        }

        /// <summary>
        /// Hits are ordered by GetDistance(), so the first element after ordering is the nearest
        /// hit.
        /// </summary>
        internal float HeightOf(HitTestContext hit)
        {
            return hit.GetDistance();
        }

        internal bool IsContactEnabled(SupportNode2 node)
        {
            return node.IsLabelDefault;
        }

        internal bool IsContactEnabledAlt(SupportNode2 node)
        {
            return node.IsLabelDefault;
        }

        internal bool IsContactEnabledFlag(SupportNode2 node)
        {
            return node.IsLabelDefault;
        }

        internal float HeightOfAlt(HitTestContext hit)
        {
            return hit.GetDistance();
        }

        internal float HeightOfB(HitTestContext hit)
        {
            return hit.GetDistance();
        }

        internal float HeightOfC(HitTestContext hit)
        {
            return hit.GetDistance();
        }

        internal float HeightOfD(HitTestContext hit)
        {
            return hit.GetDistance();
        }

        internal bool IsContactEnabledMarked(SupportNode2 node)
        {
            return node.IsLabelDefault;
        }

        /// <summary>
        /// Enabled and not hidden: the per-footprint candidates in GenerateSupports.
        /// </summary>
        internal bool IsFreeContact(SupportNode2 node)
        {
            return node.IsLabelDefault && !node.IsHidden;
        }

        /// <summary>
        /// WorldRoot and WorldTip feed the two point lists of a LatticeObject.
        /// </summary>
        internal Vector33 ContactPosition(SupportNode2 node)
        {
            return node.WorldRoot;
        }

        internal Vector33 ContactTop(SupportNode2 node)
        {
            return node.WorldTip;
        }
    }

    /// <summary>
    /// Matches keys that touch pointIndex by Column or Row; both methods test the same condition.
    /// </summary>
    private sealed class PointIndexFilter
    {
        public int pointIndex;

        internal bool MatchesPointIndex(GridKey point)
        {
            return point.Column == pointIndex || point.Row == pointIndex;
        }

        internal bool MatchesPointIndexOrPair(GridKey point)
        {
            return point.Column == pointIndex || point.Row == pointIndex;
        }
    }

    /// <summary>
    /// Holds the current candidate for the closeness pass. IsNearbyBelow accepts enabled,
    /// non-Internal nodes, other than the candidate itself, whose root is at or below the
    /// candidate's.
    /// </summary>
    private sealed class CreaseCandidate
    {
        public SupportNode2 candidate;

        public Func<SupportNode2, bool> nearbyFilter;

        internal bool IsNearbyBelow(SupportNode2 node)
        {
            if (node.IsLabelDefault && node.WorldRoot.Z <= candidate.WorldRoot.Z && node.Kind != PlacementKind.Internal)
            {
                return !ReferenceEquals(node, candidate);
            }
            return false;
        }
    }

    /// <summary>
    /// Binds one group so its nodes can be found by Id; the delegates are cached on each matcher.
    /// </summary>
    private sealed class ElementMatcher
    {
        public ItemLink2 element;

        public Func<SupportNode2, bool> surfaceFilter;

        public Func<SupportNode2, bool> creaseFilter;

        internal bool MatchesSurfaceElement(SupportNode2 node)
        {
            return node.Id == element.GetId();
        }

        internal bool MatchesCreaseElement(SupportNode2 node)
        {
            return node.Id == element.GetId();
        }
    }

    /// <summary>
    /// Half-open test on TopPoint: X in (Left, Right] and Y in (Bottom, Top], with Top being the
    /// larger Y as the segment cells are built. A point at X 20, on the border of cells 0–20 and
    /// 20–40, falls only in the first.
    /// </summary>
    private sealed class SegmentBoundsFilter
    {
        public SKRect bounds;

        internal bool IsInsideBounds(SupportNode2 node)
        {
            if (node.TopPoint.X > bounds.Left && node.TopPoint.X <= bounds.Right && node.TopPoint.Y > bounds.Bottom)
            {
                return node.TopPoint.Y <= bounds.Top;
            }
            return false;
        }
    }

    /// <summary>
    /// Exact, case-sensitive name comparison used by FindStructureByName.
    /// </summary>
    private sealed class NameFilter
    {
        public string targetName;

        internal bool MatchesName(ItemLink2 item)
        {
            return item.GetName().Equals(targetName);
        }
    }
}
