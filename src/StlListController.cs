/*
 * Fills a taggable list with a reservoir-bottom entry, then the label of each part in Part state.
 * On each change it moves locked Default-state parts so that their AbsHigh equals the chosen
 * height. Rank 0 selects height 0, and rank k selects the world-bounds max Z of stls[k-1]. The
 * moves and the offsets of linked copies are collected as commands and run as one batch.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MiteZa.objects;

sealed class StlListController
{
    private ITaggable preRenderFile;
    private List<String> list;
    private List<StlModel> stls;

    public StlListController(ITaggable preRenderFile)
    {
        this.preRenderFile = preRenderFile;

        // Parts are captured once; list entry k maps to stls[k-1] because entry 0 is the reservoir
        // bottom.
        stls = Workspace.Parts.Where(x => x.GetState() == PartState.Part).ToList();

        list = new List<String>();
        list.Add(ResourceStrings.GetReservoirBottom());
        foreach (StlModel stl in stls)
        {
            list.Add(stl.GetLabel());
        }

        preRenderFile.Tags = list;
        preRenderFile.SetChangedHandler(new EventHandler(handleReservoir));

        preRenderFile.SetRank(0);
    }

    private void handleReservoir(object sender, EventArgs e)
    {
        var heightToRemove = GetMaxHeight();

        List<Component> snapshots = new List<Component>();
        // The flag is true only while the parts move, and is reset before the batch runs.
        Workspace.isAutoRotate = true;
        foreach (var stl in Workspace.Parts
        .Where(x => x.GetState() == PartState.Default)
        .Where(x => x.IsLocked()))
        {
            if (stl.AbsHigh() != heightToRemove)
            {
                float heightDif = heightToRemove - stl.AbsHigh();

                snapshots.Add(new ObjectPlacement(stl, stl.AbsHigh(), heightToRemove));
                // Moves the part in Z by heightDif: AbsHigh 5 with a target of 12 moves it by 7.
                stl.SetTranslation(0,0, heightDif);

                foreach (var attachment in Workspace.LinkedCopies2.Where(x => x.GetObjectId().Equals(stl.GetTransformId())))
                {
                    snapshots.Add(new LinkedCopyOffsetCommand(attachment, attachment.GetScale(), heightToRemove));
                }
            }
        }
        Workspace.isAutoRotate = false;

        ActionBatch snap = Workspace.CreateBatch(null);
        snap.AddRange(snapshots);
        Workspace.Scene.ExecuteCommand(snap, false);
    }

    public float GetMaxHeight()
    {
        if (preRenderFile.GetRank() == 0)
        {
            return 0;
        }

        return stls[preRenderFile.GetRank() - 1].GetWorldBounds().GetMax().Z;
    }

    public void CommitChanges()
    {
        preRenderFile.Close();
    }
}
