using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shrink-wraps each selected model: a density field at the voxel scale the resolution index
/// gives (the same rule the shrink wrap panel shows), meshed at the offset, replaces the model's
/// parts. The mesher faces higher values, so the wrap faces outwards as it comes.
/// </summary>
sealed class ShrinkWrapJob : JobBase, ISessionScope, IDisposable
{
    private List<StlModel> selectedStls;

    private int resolution;

    private float offset;

    private ActionBatch results = new ActionBatch();

    private DensitySource densitySource;

    private MarchingCubesMesher mesher;

    public ShrinkWrapJob(LogMessageHandler progress, CompletionCallback completion, List<StlModel> stls, int resolution, float offset) : base(completion, progress)
    {
        selectedStls = stls;
        this.resolution = resolution;
        this.offset = offset;
    }

    public override void Dispose()
    {
        densitySource?.SetCancelRequested(true);
        if (mesher != null)
        {
            mesher.Cancelled = true;
        }
        base.Dispose();
    }

    protected override void Run()
    {
        foreach (StlModel x in selectedStls)
        {
            Mesh2 mesh = x.GetMeshItems().FirstOrDefault();
            if (CancelRequested || mesh == null)
            {
                break;
            }
            float scale = MarchingCubesMesher.ComputeVoxelScale(x.GetWorldBounds().GetSize(), resolution / 3 - 33);
            Progress.Invoke(ResourceStrings.BuildingDensityField(), 20, 100, x.GetObjectName());
            densitySource = new DensitySource(mesh, scale, true, offset);
            densitySource.Build();
            if (CancelRequested)
            {
                break;
            }
            mesher = new MarchingCubesMesher(densitySource, offset, true);
            mesher.Generate();
            if (CancelRequested)
            {
                break;
            }
            Progress.Invoke(ResourceStrings.CalculatingNormals(), 60, 100, x.GetObjectName());
            SurfaceMesh wrapped = mesher.BuildMesh(false);
            wrapped.RebuildNormalsAndBounds();
            wrapped.LinkNeighbours(60, 100, true);
            results.Add(new TrackController(x, new List<Mesh2> { wrapped }));
        }
        KeepRunning = false;
        Dispatcher.Invoke(CancelRequested, results, null);
    }
}
