using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The reduce tool's job (CostSummaryPanel): each selected model's first part, copied, loses the
/// percent of its triangles that the tool's index gives (Simplifier.Reduce); the reduced parts
/// replace the originals in one batch handed to the completion callback.
/// </summary>
sealed class MeshSimplifier : JobBase, ISessionScope, IDisposable
{
    private List<StlModel> selectedStls;

    private int percent;

    private bool keepBorders;

    private ActionBatch results = new ActionBatch();

    public MeshSimplifier(LogMessageHandler progress, CompletionCallback completion, List<StlModel> stls, int percent, bool keepBorders) : base(completion, progress)
    {
        selectedStls = stls;
        this.percent = percent;
        this.keepBorders = keepBorders;
    }

    protected override void Run()
    {
        for (int i = 0; i < selectedStls.Count && !CancelRequested; i++)
        {
            StlModel x = selectedStls[i];
            Mesh2 mesh = x.GetMeshItems().FirstOrDefault();
            if (mesh == null)
            {
                continue;
            }
            Progress.Invoke(ResourceStrings.ReduceTitle(), i, selectedStls.Count, x.GetObjectName());
            results.Add(new TrackController(x, new List<Mesh2> { Simplifier.Reduce(mesh.Copy(), percent, keepBorders) }));
        }
        KeepRunning = false;
        Dispatcher.Invoke(CancelRequested, results, null);
    }
}
