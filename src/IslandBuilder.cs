using System;
using System.Collections.Generic;
using System.Linq;
using ClipperLib;

/// <summary>
/// Background job behind SupportOverlay and the print checks: finds a part's Z minima (vertices no
/// neighbour lies below, in world space) and hands them on in islandsByPart, keyed by the part's id;
/// with their toggles, the islands (islandGroupsByPart, islandFoundByPart), the cups (bodiesByPart)
/// and the supports' collisions with the part (supportsByPart), from the part's slices.
/// </summary>
internal sealed class IslandBuilder : JobBase
{
    /// <summary>One Z minimum: worldPosition its world position, localPosition its position in the mesh, hidden set when it needs no marker.</summary>
    public sealed class ZMinimum
    {
        public bool hidden;

        public Vector33 worldPosition;

        public Vector33 localPosition;
    }

    /// <summary>A group of cup contours.</summary>
    public sealed class ContourBody
    {
        public List<Contour> contours = new List<Contour>();
    }

    public Dictionary<Guid, bool> islandFoundByPart;

    public Dictionary<Guid, List<ZMinimum>> islandsByPart;

    public Dictionary<Guid, List<ContourBody>> bodiesByPart;

    public Dictionary<Guid, List<IslandGroup>> islandGroupsByPart;

    public Dictionary<Guid, List<SupportGroup>> supportsByPart;

    private readonly StlModel part;

    private readonly bool showCups;

    private readonly bool showIslands;

    private readonly bool exactCollision;

    public IslandBuilder(LogMessageHandler progress, StatusCallback finished, StlModel part, bool showCups, bool showIslands, bool unused, bool exactCollision)
        : base(finished, progress)
    {
        this.part = part;
        this.showCups = showCups;
        this.showIslands = showIslands;
        this.exactCollision = exactCollision;
    }

    protected override void Run()
    {
        var minima = new List<ZMinimum>();
        Mesh2 mesh = part.GetMeshItems().Count > 0 ? part.GetMeshItems()[0] : null;
        if (mesh != null)
        {
            Vector33[] world = mesh.GetWorldVertices();
            foreach (int vertex in mesh.FindLowestVertices(world))
            {
                if (CancelRequested)
                {
                    break;
                }
                minima.Add(new ZMinimum { worldPosition = world[vertex], localPosition = mesh.vertexArray[vertex] });
            }
        }
        if (!CancelRequested)
        {
            islandsByPart = new Dictionary<Guid, List<ZMinimum>> { { part.GetId(), minima } };
        }
        if (!CancelRequested && mesh != null && (showCups || showIslands || exactCollision))
        {
            FindChecks(mesh);
        }
        KeepRunning = false;
        Finished?.Invoke(CancelRequested, null);
    }

    /// <summary>
    /// The checks on the part's slices in world space, one layer height apart by the accuracy
    /// setting (0.4 mm at Low, halved at each step to 0.025 mm at High: a guess). Each outline is
    /// linked to the outlines it joins below and above (ContourBuilder.PostProcess). Islands and
    /// cups must reach their minimum size (the largest outline's GetArea, as IslandGroup does).
    /// A collision is where a support's slice lies within the part's slice at its height.
    /// </summary>
    private void FindChecks(Mesh2 mesh)
    {
        Guid id = part.GetId();
        float height = 0.4f / (1 << Workspace.GetSettings().IslandCalculationAccuracy);
        ContourBuilder slices = Slice(mesh, height, true);
        List<Contour>[] levels = slices.GetContours() ?? new List<Contour>[0];
        if (showIslands)
        {
            List<IslandGroup> islands = FindGroups(levels, false).Where(group => group.IsLargeEnough()).ToList();
            islandGroupsByPart = new Dictionary<Guid, List<IslandGroup>> { { id, islands } };
            islandFoundByPart = new Dictionary<Guid, bool> { { id, islands.Count > 0 } };
        }
        if (showCups)
        {
            bodiesByPart = new Dictionary<Guid, List<ContourBody>> { { id, FindGroups(levels, true).Where(group => group.Islands.Max(outline => outline.GetArea()) >= Workspace.GetSettings().CupMinimumSize).Select(group => new ContourBody { contours = group.Islands }).ToList() } };
        }
        if (exactCollision)
        {
            var collisions = new List<SupportGroup>();
            foreach (AttachableBase support in part.GetAttachments())
            {
                var group = new SupportGroup();
                foreach (Mesh2 item in support.GetItems())
                {
                    foreach (Contour outline in (Slice(item, height, false).GetContours() ?? new List<Contour>[0]).SelectMany(level => level))
                    {
                        int level = outline.Category - slices.GetMinLevel();
                        if (level >= 0 && level < levels.Length)
                        {
                            group.Parts.AddRange(Intersect(outline, levels[level]));
                        }
                    }
                }
                if (group.HasItems())
                {
                    collisions.Add(group);
                }
            }
            supportsByPart = new Dictionary<Guid, List<SupportGroup>> { { id, collisions } };
        }
    }

    private ContourBuilder Slice(Mesh2 mesh, float height, bool link)
    {
        // The links below and above walk the faces each outline was cut from (trimIndices).
        var builder = new ContourBuilder(part.GetId(), mesh) { trimIndices = link };
        builder.Configure(false, false, 0f, IsCancelled, 0, 0, height);
        if (link)
        {
            builder.PostProcess(IsCancelled, false);
        }
        return builder;
    }

    /// <summary>
    /// An outline of the kind (a solid one for islands, a hole's for cups) that joins none below,
    /// above the first slice, starts a group: an island hangs free there, a cup's floor closes the
    /// hole below. The group is what lies above it of that kind, up to where it joins what the
    /// first slice carries; a group that shares an outline with another joins it (RemoveIslands
    /// adds the outlines a group lacks, PointConverter.niy adding an item once).
    /// </summary>
    private static List<IslandGroup> FindGroups(List<Contour>[] levels, bool holes)
    {
        var groups = new List<IslandGroup>();
        if (levels.Length == 0)
        {
            return groups;
        }
        var carried = new HashSet<Contour>(Above(levels[0], holes));
        foreach (Contour start in levels.Skip(1).SelectMany(level => level).Where(outline => IsHole(outline) == holes && outline.GetHoles().Count == 0))
        {
            var group = new IslandGroup { Islands = Above(new[] { start }, holes).Where(outline => !carried.Contains(outline)).ToList() };
            IslandGroup joined = groups.FirstOrDefault(other => other.OverlapsWith(group));
            if (joined != null)
            {
                joined.RemoveIslands(group);
            }
            else if (group.Islands.Count > 0)
            {
                groups.Add(group);
            }
        }
        return groups;
    }

    private static List<Contour> Above(IEnumerable<Contour> start, bool holes)
    {
        var found = new List<Contour>();
        var seen = new HashSet<Contour>();
        var next = new Queue<Contour>(start);
        while (next.Count > 0)
        {
            Contour outline = next.Dequeue();
            if (IsHole(outline) == holes && seen.Add(outline))
            {
                found.Add(outline);
                outline.GetShells().ForEach(next.Enqueue);
            }
        }
        return found;
    }

    /// <summary>
    /// A hole's outline runs against the part's outer one, as its faces point the other way.
    /// </summary>
    private static bool IsHole(Contour outline)
    {
        return outline.IsCounterClockwise();
    }

    /// <summary>
    /// The pieces of a support's outline within the part's outlines at that height (non-zero
    /// filled, so the holes stay out), clipped as SliceClipper clips, in thousandths.
    /// </summary>
    private static IEnumerable<Contour> Intersect(Contour support, List<Contour> outlines)
    {
        const int scale = 1000;
        var clipper = new Clipper(0);
        clipper.AddPath(Geometry2.ToIntPath(support.Points, scale), PolyType.ptSubject, true);
        foreach (Contour outline in outlines)
        {
            clipper.AddPath(Geometry2.ToIntPath(outline.Points, scale), PolyType.ptClip, true);
        }
        var solution = new List<List<IntPoint>>();
        clipper.Execute(ClipType.ctIntersection, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
        return solution.Select(path => new Contour(Geometry2.FromIntPath(path, scale), support.Height, support.Layer, false, support.Category, false, support.Id));
    }
}
