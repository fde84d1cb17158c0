/*
 * For every pair of sampler and spruce, the job clones the spruce and applies the sampler's
 * SampleMode transform to the clone. It can optionally snap some of the clone's nodes onto the
 * model surface. It then queues an AddSupportCommand for the clone in one ActionBatch. Run reports
 * progress for each pair and checks for cancellation before each one. On cancel it hands
 * Dispatcher a null batch; on normal completion it clears KeepRunning and passes the full batch
 * with the CancelRequested flag. The fields are set once in the constructor and only read by Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

internal sealed class PartPlacementJob : JobBase, ISessionScope
{
    private StlModel model;
    private List<BeamGridSampler> samplers;
    private List<BaseSpruce> spruces;

    private bool snapToSurface;

    public PartPlacementJob(LogMessageHandler logger, CompletionCallback callback, StlModel stlModel,
        List<BaseSpruce> spruceList, List<BeamGridSampler> samplerList, bool snap)
        : base(callback, logger
      )
    {
        model = stlModel;
        spruces = spruceList;
        samplers = samplerList;
        snapToSurface = snap;
    }

    protected override void Run()
    {
        Progress(ResourceStrings.SearchingOrientations(), 0, 10, string.Empty);
        var batch = new ActionBatch();
        // Progress runs over all pairs, for example 3 samplers and 4 spruces give 12 steps; step
        // is incremented before reporting, so the last message reads 12 of 12 between table-string
        // separators.
        var total =
          this.samplers.Count * this.spruces.Count;
        int step = 0;
        foreach (var sampler in this.samplers)
        {
            var transform =
              sampler.SampleMode;
            foreach (var spruce in this.spruces)
            {
                // The check comes before each clone, so a cancelled run reports true and does not
                // pass on the batch built so far.
                if (IsCancelled())
                {
                    Dispatcher(true, null, null);
                    return;
                }
                step++;
                Progress(ResourceStrings.PlacingPartsStep() + StringTable.GetString(-1394820649) + step + StringTable.GetString(-1394826796) + total, step, total, string.Empty);
                // The transform and the snapping act on the Clone2 result, and that object is what
                // the queued command receives.
                var clone =
                  spruce.Clone2();
                clone.TransformNodes(transform);
                // Snapping only looks at beams whose GetDocument is BeamKind.Shell and, on those,
                // at nodes of Contact or Tip kind.
                if (snapToSurface)
                {
                    foreach (var beam in
                             clone
                             .GetElements()
                             .Where(b => b.GetDocument() == BeamKind.Shell)
                      )
                    {
                        foreach (var node in
                                 beam.GetNodes()
                                 .Where(n => n.GetKind() == NodeKind.Contact || n.GetKind() == NodeKind.Tip)
                          )
                        {
                            var other =
                              beam.GetOtherNode(node);
                            if (node != null && other != null)
                            {
                                // The ray starts at the beam midpoint and points from the other
                                // node toward this one. For example, other at (0,0,0) and node at
                                // (0,0,10) give direction (0,0,10) and origin (0,0,5). A hit at
                                // (0,0,8) then gives offset (0,0,-2), which moves the node onto
                                // the hit point.
                                var direction =
                                  node.GetPosition() - other.GetPosition();

                                var origin =
                                  other.GetPosition() + .5f * direction;
                                var point =
                                  model
                                  .Intersect(new Frame(origin, direction));
                                // With no intersection the node stays where the transform put it.
                                if (point != null)
                                {
                                    var offset =
                                      point.Value - node.GetPosition();
                                    node
                                      .Move(offset, Guid.Empty, false);
                                }
                            }
                        }
                    }
                }
                clone.DeselectByFlags(0u);
                batch.Add(
                  new AddSupportCommand(model, clone)
                );
            }
        }
        // CancelRequested is read here rather than passing true, so a request raised after the
        // last per-pair check still reaches Dispatcher together with the full batch.
        KeepRunning = false;
        Dispatcher(CancelRequested, batch, null);
    }
}
