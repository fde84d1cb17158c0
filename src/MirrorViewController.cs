/*
 * Mirrors the selected models whenever the bound view reports a status change, reading four flags
 * from that view. The first three choose the X, Y and Z axes to reflect. The fourth chooses
 * between two modes: adding mirrored copies as one batch, or mirroring the models in place. The
 * view's enabled state follows the selection count and is refreshed on batch change messages. The
 * tooltip value is read from the UIMirror setting and written back to it.
 */
using System;

[FlagAttribute2(0)]
[Flag(1)]
internal sealed class MirrorViewController : BaseTool
{
    private readonly IStatusFlags _UIRevvitManager;

    public MirrorViewController(IStatusFlags a) : base(ResourceStrings.GetMirrorTitle())
    {
        _UIRevvitManager = a;
        a.AddStatusChanged(OnStatusChanged);
        a.SetTooltip(Workspace.GetSettings().UIMirror);
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
        UpdateEnabledState();
    }

    protected override IRefreshable GetView()
    {
        return _UIRevvitManager;
    }

    private void OnBatchChanged(BatchChangedArgs a)
    {
        UpdateEnabledState();
    }

    private void OnStatusChanged(object a, EventArgs d)
    {
        ApplyMirror(_UIRevvitManager.IsConnected(), _UIRevvitManager.IsPrinting(), _UIRevvitManager.IsIdle(), _UIRevvitManager.IsFaulted());
    }

    /// <summary>
    /// a, d and e select reflection along X, Y and Z, and o selects copy mode. If TryCombineLinked
    /// rejects the selection, the method returns before edit mode is entered, so there is nothing
    /// to exit.
    /// </summary>
    private void ApplyMirror(bool a, bool d, bool e, bool o)
    {
        if (!ItemCommands.TryCombineLinked(Workspace.GetSelectedModels())) return;
        ItemCommands.EnterEditMode();
        StlModel flippedStl;
        // Each factor is 1 or -1, where -1 reflects along that axis.
        var doX = 1;
        var doY = 1;
        var doZ = 1;

        if (a)
            doX = -1;

        if (d)
            doY = -1;

        if (e)
            doZ = -1;

        if (o)
        {
            var fActionItems = new ActionBatch();
            foreach (var stl in Workspace.GetSelectedModels())
            {
                // Only a flipped axis records the model's size: flipping just X on a part 20 wide
                // gives offsets (20, 0, 0) for Stretch.
                var offsetX = doX == -1 ? stl.getBoundary().GetSize().X : 0f;
                var offsetY = doY == -1 ? stl.getBoundary().GetSize().Y : 0f;
                var offsetZ = doZ == -1 ? stl.getBoundary().GetSize().Z : 0f;

                flippedStl = stl.getDeepClone();

                flippedStl.Mirror(doX, doY, doZ, stl.GetTransform().GetScale());
                if (doX < 0 || doY < 0 || doZ < 0)
                    flippedStl.Stretch(offsetX, offsetY, offsetZ);

                // An odd number of reflections turns the surface inside out, so the normals are
                // inverted. X alone gives a product of -1 and inverts them, while X with Y gives
                // 1, which is a rotation and leaves them as they are.
                if (doX * doY * doZ < 0)
                    flippedStl.InvertNormals();

                flippedStl.checkEdges(true);
                flippedStl.ClearAllMarks();

                foreach (var s in flippedStl.getSupports())
                {
                    if (s is BaseSpruce)
                        ((BaseSpruce) s).AlignNodes();
                }

                // Each copy is detached from its link parent and queued, and ExecuteCommand then
                // applies all copies as one batch.
                flippedStl.FLinkParent = null;
                fActionItems.Add(new CopyItem(flippedStl));
            }

            Workspace.Scene.ExecuteCommand(fActionItems, false);
        }
        else
        {
            // Both flags stay set while the models are mirrored in place. They are cleared around
            // UpdateCalculationState: auto-rotate before it and auto-support after it.
            Workspace.isAutoRotate = true;
            Workspace.isAutoSupport = true;

            foreach (var stl in Workspace.GetSelectedModels())
            {
                Matrix4 size3D = Mate.Displacement(doX, doY, doZ, stl.GetTransform().GetScale());

                // The old minimum Z is passed through the mirror matrix to find where the bottom
                // ends up. Every item and support item is then shifted by z minus that value. z is
                // the model's height only when Z is flipped, and 0 otherwise.
                Vector33 tPreviousSelectedPositionMa = Vector33.Transform(new Vector33(0, 0, stl.getBoundary().GetMin().Z),
                    size3D);
                float z;

                z = 0;
                if (doZ < 0)
                    z = stl.getBoundary().GetMax().Z - stl.getBoundary().GetMin().Z;

                //Mirror All Items to fit by origin   
                stl.Mirror(doX, doY, doZ, stl.GetTransform().GetScale());

                foreach (var item in stl.GetItems())
                {
                    item.Translate(
                        new Vector33(0, 0, -tPreviousSelectedPositionMa.Z + z)
                    );
                }

                foreach (var support in stl.getSupports())
                {
                    foreach (var item in support.GetItems())
                    {
                        item.Translate(
                            new Vector33(0, 0, -tPreviousSelectedPositionMa.Z + z)
                        );
                    }
                }

                stl.FLinkParent = null;
            }

            Workspace.isAutoRotate = false;
            Workspace.UpdateCalculationState();
            Workspace.isAutoSupport = false;

            foreach (var stl in Workspace.GetSelectedModels())
            {
                stl.checkEdges(true);
            }
        }

        ItemCommands.ExitEditMode();
    }

    private void UpdateEnabledState()
    {
        isUpdating = true;
        // Enabled only while at least one part is selected.
        this._UIRevvitManager.SetEnabled((Workspace.GetSelectedCount() > 0));
        isUpdating = false;
    }

    public override void Dispose()
    {
        // Hands OnBatchChanged to the message bus and removes the status handler. It then stores
        // the view's tooltip into the UIMirror setting that the constructor read.
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
        _UIRevvitManager.RemoveStatusChanged(OnStatusChanged);
        Workspace.GetSettings().UIMirror = _UIRevvitManager.GetTooltip();
    }
}
