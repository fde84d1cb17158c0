/*
 * Turns meshes into contour lists grouped by level. Callers add meshes with AddItems, which wraps
 * each one in a ContourBuilder, and may add linked copies and handlers before calling Run. Run
 * builds a height lookup table from the slices and processes every builder through ParallelRunner.
 * It then appends offset clones for linked copies, numbers groups of overlapping builders, and
 * moves each builder's contours into Results at their level. Handlers then run on each level, and
 * GetResultLists exposes the lists; the builders, slices, levelIndex and Results are shared by
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

internal sealed class LayoutEngine {
    public bool IsProcessing;

    public bool ShouldPersist;

    public bool RunPostPass;

    /// <summary>
    /// Used by AddItems only when UseAllPaths is false, to rebuild the model before its selected
    /// node is read.
    /// </summary>
    public bool ClearOnStart;

    public bool UseAllPaths;

    private bool allowParallel;

    private float threshold = -1f;

    public int LaneCount = -1;

    public int DefaultPriority = -1;

    public List<PrintStepBase> Handlers;

    private List<LayerSlice> slices;

    /// <summary>
    /// Grows over AddItems calls until ClearItems; Run also appends linked-copy clones here, and
    /// they stay for later runs.
    /// </summary>
    private List<ContourBuilder> builders = new List<ContourBuilder>();

    private List<MiteZa.fobject.FLinkedCopy> linkedCopies = new List<MiteZa.fobject.FLinkedCopy>();

    /// <summary>
    /// One entry per thousandth of height, filled by BuildLevelIndex.
    /// </summary>
    private IntPoint3[] levelIndex;

    /// <summary>
    /// Run starts and stops the stopwatches without resetting them, so times add up over repeated
    /// runs.
    /// </summary>
    public Stopwatch MainTimer = new Stopwatch();

    public Stopwatch SplitTimer = new Stopwatch();

    public Stopwatch PostTimer = new Stopwatch();

    /// <summary>
    /// Polled by both parallel loops, by each builder and by Run between phases; the default never
    /// cancels.
    /// </summary>
    public Func<bool> CancelCheck = () => false;

    public bool AllowMerge = true;

    public List<LayerItem> Results;

    public LayoutEngine(List<LayerSlice> slices, bool allowParallel)
    {
        this.slices = slices;
        this.allowParallel = allowParallel;
    }

    /// <summary>
    /// Returns one new item per input item, with the same index, keeping only contours whose Id
    /// equals targetId. The two flags each narrow that list further. An empty input gives an empty
    /// list.
    /// </summary>
    public static List<LayerItem> FilterResults(Guid targetId, bool flaggedOnly, bool filterSecond, List<LayerItem> items)
    {
        List<LayerItem> result = new List<LayerItem>(items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            // Results are new items carrying the input's index, origin and extent, and each filter
            // builds a new list with ToList, so the input's layer lists stay as they were.
            ScaledCountProvider item = new ScaledCountProvider(i, items[i].GetOrigin(), items[i].GetExtent());
            item.SetLayers(items[i].GetLayers().Where((Contour t) => t.Id == targetId).ToList<Contour>());
            if (flaggedOnly)
            {
                item.SetLayers(item.GetLayers().Where((Contour t) => t.IsHole).ToList<Contour>());
            }
            if (filterSecond)
            {
                item.SetLayers(item.GetLayers().Where((Contour t) => t.IsSolid()).ToList<Contour>());
            }
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Appends builders for every child, then either all roots or the selected node, then every
    /// leaf; only the root or selected-node builders get SetSimplify(true), and only leaf builders
    /// get true as the third argument.
    /// </summary>
    public void AddItems(ITreeModel model)
    {
        if (this.builders == null)
        {
            this.builders = new List<ContourBuilder>();
        }
        foreach (Mesh2 child in model.GetChildren())
        {
            this.builders.Add(new ContourBuilder(model.GetTreeId(), child, false));
        }
        if (this.UseAllPaths)
        {
            foreach (Mesh2 current in model.GetRoots())
            {
                ContourBuilder builder = new ContourBuilder(model.GetTreeId(), current, false);
                builder.SetSimplify(true);
                this.builders.Add(builder);
            }
        }
        else
        {
            if (this.ClearOnStart)
            {
                model.Rebuild();
            }
            Mesh2 selected = model.GetSelectedNode();
            // A missing selection or one without triangles adds no builder.
            if (selected != null && selected.GetTriangleCount() > 0)
            {
                ContourBuilder selectedBuilder = new ContourBuilder(model.GetTreeId(), selected, false);
                selectedBuilder.SetSimplify(true);
                this.builders.Add(selectedBuilder);
            }
        }
        foreach (Mesh2 leaf in model.GetLeaves())
        {
            this.builders.Add(new ContourBuilder(model.GetTreeId(), leaf, true));
        }
    }

    public void AddLinkedCopy(MiteZa.fobject.FLinkedCopy copy)
    {
        this.linkedCopies.Add(copy);
    }

    public void ClearItems()
    {
        this.builders.Clear();
    }

    public void AddHandler(PrintStepBase handler)
    {
        if (this.Handlers == null)
        {
            this.Handlers = new List<PrintStepBase>();
        }
        PointConverter.niy(this.Handlers, handler);
    }

    /// <summary>
    /// With no builders it returns at once, leaving IsProcessing, the timers and Results untouched.
    /// Otherwise the level index must exist before builders are configured, and handlers need
    /// Results, which only grouping and distribution create.
    /// </summary>
    public void Run(float scale)
    {
        if (this.builders == null || this.builders.Count == 0)
        {
            return;
        }
        if (this.slices == null)
        {
            this.slices = Workspace.GetLayerBuilder().GetAllItems();
        }
        this.BuildLevelIndex();
        foreach (ContourBuilder current in this.builders)
        {
            current.levelCountOverride = this.DefaultPriority;
        }
        this.IsProcessing = true;
        this.MainTimer.Start();
        bool flag = false;
        bool flagA = true;
        bool flagB = true;
        // With more than twice the GetCoreCount() count of builders, flag is set and flagA and flagB are
        // cleared. Disabling parallel work or merging overrides this below.
        if (this.builders.Count > 2 * ParallelRunner.GetCoreCount())
        {
            flag = true;
            flagA = false;
            flagB = false;
        }
        // Turning parallel work off clears flag and flagA but sets flagB, even when the count test
        // cleared it.
        if (!this.allowParallel)
        {
            flag = false;
            flagA = false;
            flagB = true;
        }
        // Example with 8 cores and 20 builders: 20 > 16 gives flag true with flagA and flagB
        // false; allowParallel false turns that into false, false, true; AllowMerge false then
        // ends at false, false, false.
        if (!this.AllowMerge)
        {
            flag = false;
            flagB = false;
        }
        ParallelRunner.Run(flag, flag, ResourceStrings.BuildingText(), this.CancelCheck, 0, this.builders.Count, new Action<int, ParallelLoopState>((int index, ParallelLoopState state) => this.ProcessItem(index, flagA, flagB, scale)));
        this.MainTimer.Stop();
        // Runs even after a cancel; the clones come from builders that are already processed and
        // are not passed through ProcessItem.
        this.ExpandLinkedCopies();
        // After a cancel, Results keeps whatever an earlier Run left.
        if (!this.CancelCheck())
        {
            this.SplitTimer.Start();
            this.AssignGroups();
            this.DistributeContours();
            this.SplitTimer.Stop();
        }
        this.PostTimer.Start();
        string label = ResourceStrings.ArrangingLabel();
        if (this.Handlers != null)
        {
            foreach (PrintStepBase handler in this.Handlers)
            {
                if (handler is XyOffsetCalculator calculator && calculator.HasOffset())
                {
                    // The label gets an extra suffix once for each offset calculator whose HasOffset()
                    // is true.
                    label = label + StringTable.lkx(-1394826796) + ResourceStrings.LayersSuffix();
                }
            }
        }
        if (!this.CancelCheck() && this.Handlers != null)
        {
            // This loop gets allowParallel and AllowMerge directly, not the adjusted flags.
            ParallelRunner.Run(this.allowParallel, this.AllowMerge, label, this.CancelCheck, 0, this.Results.Count, new Action<int, ParallelLoopState>((int index, ParallelLoopState state) => this.NotifyHandlers(index)));
        }
        this.PostTimer.Stop();
        this.IsProcessing = false;
    }

    /// <summary>
    /// May run on several threads at once; each call changes only builders[index] and reads the
    /// shared slices and levelIndex.
    /// </summary>
    private void ProcessItem(int index, bool flagA, bool flagB, float scale)
    {
        this.builders[index].trimIndices = this.ShouldPersist;
        this.builders[index].ConfigureFromSamples(flagA, flagB, scale, this.CancelCheck, index, this.builders.Count, this.threshold, this.slices, this.levelIndex);
        if (this.RunPostPass)
        {
            this.builders[index].PostProcess(this.CancelCheck, flagA);
        }
        this.builders[index].ClearCaches();
    }

    /// <summary>
    /// Handlers run in list order for one level, while other levels may be handled at the same
    /// time.
    /// </summary>
    private void NotifyHandlers(int index)
    {
        foreach (PrintStepBase handler in this.Handlers)
        {
            handler.RunLayers(this.Results[index].GetLayers(), index);
        }
    }

    /// <summary>
    /// Heights are scaled by 1000 and truncated to positions. The slices must therefore be
    /// non-empty, and every Height must lie between 0 and the last top plus the largest SizeZ. When
    /// two slices truncate to one position, X keeps the later index.
    /// </summary>
    private void BuildLevelIndex()
    {
        float start = this.slices[0].GetBottom();
        float end = this.slices.Last<LayerSlice>().GetTop();
        float maxHeight = this.slices.Max((LayerSlice s) => s.SizeZ);
        // Example: heights 0.25 and 0.5, a last top of 0.75 and a largest SizeZ of 0.25 give a
        // range of 1000, 1001 entries, X[250] = 0 and X[500] = 1.
        float range = (end + maxHeight) * 1000f;
        this.levelIndex = new IntPoint3[(int)range + 1];
        for (int i = 0; i < this.levelIndex.Length; i++)
        {
            this.levelIndex[i].X = -1;
        }
        for (int j = 0; j < this.slices.Count; j++)
        {
            int position = (int)(this.slices[j].Height * 1000f);
            this.levelIndex[position].X = j;
        }
        // Z is written before last changes, so it names the nearest slice strictly below: in the
        // example Z[250] = -1, Z[251..500] = 0 and Z[501..1000] = 1.
        int last = -1;
        for (int k = 0; k < this.levelIndex.Length; k++)
        {
            this.levelIndex[k].Z = last;
            if (this.levelIndex[k].X != -1)
            {
                last = this.levelIndex[k].X;
            }
        }
        // Y likewise names the nearest slice strictly above: Y[0..249] = 0, Y[250..499] = 1 and
        // Y[500..1000] = -1.
        last = -1;
        for (int m = this.levelIndex.Length - 1; m > -1; m--)
        {
            this.levelIndex[m].Y = last;
            if (this.levelIndex[m].X != -1)
            {
                last = this.levelIndex[m].X;
            }
        }
    }

    /// <summary>
    /// Each copy clones every builder whose Id equals the copy's object Id, shifted by the copy's
    /// relative XY position and given the copy's own Id; a zero offset makes no clone.
    /// </summary>
    private void ExpandLinkedCopies()
    {
        if (this.linkedCopies.Count == 0)
        {
            return;
        }
        // Clones are gathered here and appended at the end, because adding to builders during the
        // Where enumeration would throw.
        List<ContourBuilder> list = new List<ContourBuilder>();
        ProgressReporter.ReportPercent(0, string.Concat(ResourceStrings.ArrangingCopiesText(), StringTable.lkx(-1394820649), ResourceStrings.CopiesLayersText()));
        int done = 0;
        foreach (MiteZa.fobject.FLinkedCopy copy in this.linkedCopies)
        {
            foreach (ContourBuilder current in this.builders.Where((ContourBuilder b) => b.Id == copy.GetObjectId()))
            {
                Point2D offset = PointConverter.ToDoubleVector(copy.GetRelativePosition().Xy());
                if (!offset.Equals(Point2D.Origin))
                {
                    list.Add(current.CloneWithOffset(copy.GetId(), offset));
                }
            }
            done++;
            ProgressReporter.ReportPercent(MathHelper.PercentClamp(done, this.linkedCopies.Count), string.Concat(ResourceStrings.ArrangingCopiesText(), StringTable.lkx(-1394820649), ResourceStrings.CopiesLayersText()));
        }
        if (list.Count > 0)
        {
            this.builders.AddRange(list);
        }
    }

    /// <summary>
    /// Finds connected groups by breadth-first search, where two builders are neighbours when their
    /// bounds pass Intersects. Each member gets its zero-based group number through SetStrokeWidth.
    /// </summary>
    private void AssignGroups()
    {
        // Only the dictionary's count is used, as the next group number. Every pair is compared,
        // so the search makes on the order of n squared Intersects calls.
        Dictionary<int, List<ContourBuilder>> dictionary = new Dictionary<int, List<ContourBuilder>>();
        bool[] visited = new bool[this.builders.Count];
        // queued stops a builder from entering the queue twice, and visited is set when it leaves.
        // The start index is dequeued at once, so it needs no queued mark.
        bool[] queued = new bool[this.builders.Count];
        int processed = 0;
        while (processed < this.builders.Count)
        {
            int start = -1;
            for (int i = 0; i < this.builders.Count; i++)
            {
                if (!visited[i])
                {
                    start = i;
                    break;
                }
            }
            if (start == -1)
            {
                break;
            }
            Queue<int> queue = new Queue<int>();
            List<ContourBuilder> group = new List<ContourBuilder>();
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                int current = queue.Dequeue();
                visited[current] = true;
                processed++;
                group.Add(this.builders[current]);
                for (int j = 0; j < this.builders.Count; j++)
                {
                    // Overlap chains: if A meets B and B meets C, all three share a group even
                    // when A and C do not meet.
                    if (!visited[j] && !queued[j] && this.builders[j].GetBounds().Intersects(this.builders[current].GetBounds()))
                    {
                        queue.Enqueue(j);
                        queued[j] = true;
                    }
                }
            }
            dictionary.Add(dictionary.Count, group);
            foreach (ContourBuilder member in group)
            {
                // Example: A overlapping B, with C apart, gives A and B number 0 and C number 1.
                member.SetStrokeWidth(dictionary.Count - 1);
            }
        }
    }

    private void DistributeContours()
    {
        // Run gets here only with builders, so Max has input; a highest level of -1 or less gives
        // a LaneCount of 0.
        this.LaneCount = this.builders.Max((ContourBuilder b) => b.GetMaxLevel()) + 1;
        if (this.LaneCount < 0)
        {
            this.LaneCount = 0;
        }
        this.Results = new List<LayerItem>();
        for (int i = 0; i < this.LaneCount; i++)
        {
            // Each level takes Height and SizeZ from the slice with the same index, so slices
            // needs at least LaneCount entries.
            LayerItem item = new ScaledCountProvider(i, this.slices[i].Height, this.slices[i].SizeZ);
            item.SetLayers(new List<Contour>());
            this.Results.Add(item);
        }
        foreach (ContourBuilder current in this.builders)
        {
            for (int j = 0; j < current.GetLevelCount(); j++)
            {
                int level = current.GetLevelOffset(j);
                // Levels with a negative offset are skipped, and their contours go when the
                // builder's lists are set to null below.
                if (level >= 0)
                {
                    // Contours are moved, not copied: the builder's list is emptied once they join
                    // the level's list.
                    this.Results[level].GetLayers().AddRange(current.GetContours()[j]);
                    current.GetContours()[j].Clear();
                }
            }
            current.SetContours(null);
        }
    }

    /// <summary>
    /// Null until Results exists; otherwise one entry per level, in level order.
    /// </summary>
    public List<Contour>[] GetResultLists()
    {
        if (this.Results == null)
        {
            return null;
        }
        List<Contour>[] result = new List<Contour>[this.Results.Count];
        for (int i = 0; i < this.Results.Count; i++)
        {
            result[i] = this.Results[i].GetLayers();
        }
        return result;
    }
}
