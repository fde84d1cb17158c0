/*
 * Hollows each selected model on a background job. For each model it builds a density field at an
 * offset of minus the wall size, meshes the inner shell with marching cubes, flips it and
 * optionally reduces it. It then joins the shell with the original mesh into one surface wrapped
 * in a TrackController. All controllers go into one ActionBatch that is passed to Dispatcher at
 * the end. Dispose flags the current density source and mesher as cancelled so a running stage can
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.objects;
using SkiaSharp;

sealed class HollowJob : JobBase, ISessionScope, IDisposable
{
    private List<StlModel> selectedStls;

    private int triangleLimit;

    private float wallSize;

    private ActionBatch results;

    private bool removeOpenings;

    private int openingSize;

    /// <summary>
    /// densitySource and mesher hold the current model's stage objects and are replaced for each
    /// model, so Dispose can reach whichever stage is running.
    /// </summary>
    private DensitySource densitySource;

    private MarchingCubesMesher mesher;

    public HollowJob(LogMessageHandler atsupdatecallback, CompletionCallback atobjectsgivemedatafun, List<StlModel> atselectedstls, int attridlimit, float atwallsize, bool atremoveopeningsize, int atopeningsize) : base(atobjectsgivemedatafun, atsupdatecallback)
    {
        this.selectedStls = atselectedstls;
        this.triangleLimit = attridlimit;
        this.results = new ActionBatch();
        this.wallSize = atwallsize;
        this.removeOpenings = atremoveopeningsize;
        this.openingSize = atopeningsize;
    }

    public override void Dispose()
    {
        DensitySource source = this.densitySource;
        if (source != null)
        {
            source.SetCancelRequested(true);
        }
        MarchingCubesMesher cubes = this.mesher;
        if (cubes != null)
        {
            cubes.Cancelled = true;
        }
        base.Dispose();
    }

    protected override void Run()
    {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        using (List<StlModel>.Enumerator enumerator = this.selectedStls.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                StlModel x = enumerator.Current;
                // CancelRequested is checked between every stage. Once it is set, the whole loop stops, and
                // the results gathered so far are still dispatched below.
                if (this.CancelRequested)
                {
                    break;
                }
                Mesh2 mesh = x.GetMeshItems().FirstOrDefault<Mesh2>();
                // A model without mesh items ends the whole loop, not just this model.
                if (mesh == null)
                {
                    break;
                }
                // The voxel scale targets a budget derived from triangleLimit; for example, 300000
                // gives 300000 / 3 - 33 = 99967.
                float scale = MarchingCubesMesher.ComputeVoxelScale(x.GetCachedBounds().GetSize(), this.triangleLimit / 3 - 33);
                if (this.CancelRequested)
                {
                    break;
                }
                Progress.Invoke(ResourceStrings.BuildingDensityField(), 20, 100, x.GetObjectName());
                // The field and the mesher below both get -wallSize, so the shell is extracted at
                // the same offset the field was built for.
                this.densitySource = new DensitySource(mesh, scale, true, -this.wallSize);
                this.densitySource.Build();
                if (this.CancelRequested)
                {
                    break;
                }
                Progress.Invoke(ResourceStrings.BuildingInnerShell(), 40, 100, x.GetObjectName());
                this.mesher = new MarchingCubesMesher(this.densitySource, -this.wallSize, true);
                this.mesher.Generate();
                if (this.CancelRequested)
                {
                    break;
                }
                Progress.Invoke(ResourceStrings.CalculatingNormals(), 60, 100, x.GetObjectName());
                Mesh2 inner = this.mesher.BuildMesh(false);
                // The mesher faces higher values, into the wall here. Layers fill by non-zero
                // winding, so the shell is turned to face the cavity, or the cavity would print.
                inner.FlipNormals();
                inner.RebuildNormalsAndBounds();
                if (this.CancelRequested)
                {
                    break;
                }
                if (this.removeOpenings)
                {
                    inner = Simplifier.Reduce(inner, this.openingSize, true);
                }
                if (this.CancelRequested)
                {
                    break;
                }
                // The inner shell is listed before the original mesh, and the joined surface keeps
                // the original mesh's colour.
                SurfaceMesh surface = SurfaceMesh.ConcatenateMeshes(new List<Mesh2>
                {
                    inner,
                    mesh
                }, new SKColor?(mesh.GetColor()));
                surface.LinkNeighbours(60, 100, true);
                TrackController track = new TrackController(x, new List<Mesh2>
                {
                    surface
                });
                this.results.Add(track);
            }
        }
        stopwatch.Stop();
        DrawHub.WriteDebug(StringTable.GetString(-1394823332) + stopwatch.ElapsedMilliseconds.ToString());
        // KeepRunning is cleared before the results are dispatched, with CancelRequested passed along.
        this.KeepRunning = false;
        Dispatcher.Invoke(this.CancelRequested, this.results, null);
    }
}
