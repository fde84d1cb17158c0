using System;
using System.Collections.Generic;

/// <summary>
/// Background job behind SupportOverlay: finds a part's Z minima (vertices no neighbour lies below,
/// in world space) and hands them on in islandsByPart, keyed by the part's id. The cup, ceiling and
/// collision maps (bodiesByPart, islandGroupsByPart, supportsByPart) and islandFoundByPart stay
/// null: no file shows how they are computed, and the overlay skips a null map.
/// </summary>
internal sealed class IslandBuilder : JobBase
{
    /// <summary>One Z minimum: zfv its world position, zfw its position in the mesh, zfx set when it needs no marker.</summary>
    public sealed class ZMinimum
    {
        public bool zfx;

        public Vector33 zfv;

        public Vector33 zfw;
    }

    /// <summary>A group of cup contours.</summary>
    public sealed class ContourBody
    {
        public List<Contour> evi = new List<Contour>();
    }

    public Dictionary<Guid, bool> islandFoundByPart;

    public Dictionary<Guid, List<ZMinimum>> islandsByPart;

    public Dictionary<Guid, List<ContourBody>> bodiesByPart;

    public Dictionary<Guid, List<IslandGroup>> islandGroupsByPart;

    public Dictionary<Guid, List<SupportGroup>> supportsByPart;

    private readonly StlModel part;

    public IslandBuilder(LogMessageHandler progress, StatusCallback finished, StlModel part, bool showCups, bool showIslands, bool unused, bool exactCollision)
        : base(finished, progress)
    {
        // The cup, island and collision toggles would select the maps left null here.
        this.part = part;
    }

    protected override void Run()
    {
        var minima = new List<ZMinimum>();
        Mesh2 mesh = part.wel().Count > 0 ? part.wel()[0] : null;
        if (mesh != null)
        {
            Vector33[] world = mesh.wze();
            foreach (int vertex in mesh.xau(world))
            {
                if (mjs)
                {
                    break;
                }
                minima.Add(new ZMinimum { zfv = world[vertex], zfw = mesh.wvd[vertex] });
            }
        }
        if (!mjs)
        {
            islandsByPart = new Dictionary<Guid, List<ZMinimum>> { { part.__n8761370d600beaf104d18dc0(), minima } };
        }
        mjt = false;
        Finished?.Invoke(mjs, null);
    }
}
