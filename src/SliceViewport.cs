/*
 * Debug-only command that clears everything drawn through DrawHub, forces a garbage collection and
 * takes the canvas out of its busy state. Two private helpers draw an octree of the first STL's
 * first mesh, or slice all workspace STLs and draw each layer's contours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.objects;

class SliceViewport : CommandBase
{
    public SliceViewport() : base(nameof(SliceViewport))
    {
        SetText(nameof(SliceViewport));
        SetText(nameof(SliceViewport));
        SetVisible(true);
        IsDebugOnly = true;
    }

    [Flag(1)]
    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        DrawHub.ClearAll();
        GC.Collect();
        AppHost.GetStorage().Canvas.SetBusy(false);
    }

    void DrawOctree()
    {
        // First() throws when the workspace has no STLs or that STL has no meshes.
        var octree = new OctreeNode(Workspace.Stls.First().GetMeshes().First());
        octree.Draw();
    }

    void BuildTestSupports()
    {
        System.GC.Collect();
        // Dividing by 1000 turns a thickness of 50 into a step of 0.05.
        float layerStep = Workspace.GetPrintSettings().LayerThickness / 1000.0f;
        Stopwatch sw = new Stopwatch();
        List<PrintStepBase> steps = new List<PrintStepBase> { new DefaultLayerProcessor() };
        List<StlModel> stls = Workspace.GetStlList();
        foreach (var stl in stls)
        {
            stl.UpdateVerticesNormals();
        }
        // The cancel callback always returns false, so slicing is never cancelled.
        LayoutEngine layout = SliceService.CreateSliceData(stls, null, steps, () => false, layerStep, sw);
        foreach (var stl in stls)
        {
            // Disposal is queued rather than run inline.
            ItemCommands.QueueAction(() =>
            {
                if (stl.SupportModel != null)
                {
                    stl.SupportModel.Dispose();
                    stl.SupportModel = null;
                }
            });
        }
        // i counts layers, so every contour is drawn with its layer index.
        int i = 0;
        foreach (LayerItem layer in layout.Results)
        {
            foreach (Contour item in layer.GetLayers())
            {
                item.DrawOutline(i, 0f, null, true);
            }
            i++;
        }
    }
}
