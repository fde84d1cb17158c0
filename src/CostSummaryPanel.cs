/*
 * Shows how many triangles or faces a mesh reduction will keep for the displayed parts, and starts
 * or cancels that reduction. RefreshState rebuilds the label from Host's index, read as a
 * percentage, and does nothing while a slice cache is set. A selection change either stores a new
 * MeshSimplifier as the slice cache or cancels the current job. OnSimplifyFinished applies the
 * result through RunOnUi and restores the title and enabled state.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class CostSummaryPanel : BaseTool
{
    public readonly IValueControl Host;

    public CostSummaryPanel(IValueControl control)
        : base(control, ResourceStrings.ReduceTitle())
    {
        Host = control;
        // The starting index is 50, and RefreshState uses the index as the percentage removed.
        control.SetIndex(50);
        control.AddSelectionChanged(OnSelectionChanged);
        control.AddValueChanged(delegate
        {
            // isUpdating is true while Recalculate writes to Host, so a change it causes does not start
            // another Recalculate.
            if (!isUpdating)
            {
                RefreshState();
            }
        });
        // The tooltip is loaded from the UIReduce setting here, and Dispose writes it back there.
        control.SetTooltip(Workspace.GetSettings().UIReduce);
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
        MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
        RefreshState();
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        // A title that equals the cancel text marks a job in progress, so the same event cancels
        // it instead of starting a second one.
        if (Host.GetTitle() != ResourceStrings.CancelRunText())
        {
            // If the displayed parts cannot be combined, nothing starts and Host stays enabled.
            if (!ItemCommands.TryCombineLinked(Workspace.GetPartsForDisplay().ToList()))
            {
                return;
            }
            Host.SetEnabled(false);
            // The simplifier gets the displayed parts, Host's index and Host's IsActive flag. Once
            // it is stored as the slice cache, RefreshState leaves the label alone until the cache
            // is cleared.
            Workspace.SetSliceCache(new MeshSimplifier(new LogMessageHandler(OnLogMessage), new CompletionCallback(OnSimplifyFinished), Workspace.GetPartsForDisplay().ToList(), Host.GetIndex(), Host.IsActive()));
            StartRunning(ResourceStrings.CancelRunText());
        }
        else
        {
            CancelJob();
        }
    }

    private void OnClosed(ClosedMessage message)
    {
        CancelJob();
    }

    private void OnSimplifyFinished(bool silent, object source, string text)
    {
        RunOnUi((IUiDispatcher)Host, () =>
        {
            Workspace.GetSliceCache().SetMessage(text);
            // Only a finish that is not silent and has no text runs the batch. Any text, or a
            // silent finish, leaves the scene unchanged, and source must be an ActionBatch or the
            // cast throws.
            if (!silent && string.IsNullOrEmpty(text))
            {
                ActionBatch batch = (ActionBatch)source;
                Workspace.Scene.ExecuteCommand(batch, false);
            }

            SetStatus(ResourceStrings.ReduceTitle());
            Host.SetEnabled(true);
        });
    }

    private void OnBatchChanged(BatchChangedArgs args)
    {
        RefreshState();
    }

    protected override void RefreshState()
    {
        if (Workspace.GetSliceCache() != null)
        {
            return;
        }
        isUpdating = true;
        Host.SetEnabled(Workspace.CountPartsForDisplay() > 0);
        Host.SetTitle2(Host.GetIndex().ToString() + StringTable.GetString(-1394825146));
        if (Workspace.CountPartsForDisplay() > 0)
        {
            // Each model contributes only the first entry of its GetMeshItems() list.
            int count = Workspace.GetPartsForDisplay().Sum(model => model.GetMeshItems().First().GetTriangleCount());
            int length = Workspace.GetPartsForDisplay().Sum(model => model.GetMeshItems().First().GetFaces().Length);
            float percent = Host.GetIndex();
            // IsActive chooses which total to use: the face array lengths of each model's first
            // mesh item, or their triangle counts. Example: a total of 1000 at index 50 gives
            // (int)(1000 * 0.5) = 500 remaining, and the cast drops any fraction.
            if (Host.IsActive())
            {
                int remaining = (int)(length * ((100f - percent) / 100f));
                Host.SetLabel(string.Format(ResourceStrings.TrianglesReducedFormat(), length, percent.ToString(StringTable.GetString(-1394823220)), remaining));
            }
            else
            {
                int remaining = (int)(count * ((100f - percent) / 100f));
                Host.SetLabel(string.Format(ResourceStrings.VerticesReducedFormat(), count, percent.ToString(StringTable.GetString(-1394823220)), remaining));
            }
        }
        else
        {
            Host.SetLabel(string.Empty);
        }
        isUpdating = false;
    }

    public override void Dispose()
    {
        // Dispose calls ForEachBatch with the same two message types and handlers that the
        // constructor passed to ForEachItem.
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
        MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
        Workspace.GetSettings().UIReduce = Host.GetTooltip();
    }
}
