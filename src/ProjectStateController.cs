/*
 * Drives the mesh-repair tool panel. The constructor sets the panel's selection and expansion,
 * subscribes to batch-change and closed messages, and refreshes. A click either cancels the
 * running repair, or combines the linked selected parts and stores a new MeshRepairJob as the
 * workspace slice cache. OnRepairCompleted moves back to the UI thread to show an error, run the
 * returned command or list messages. RefreshState enables the panel only when no job is cached and
 * total volume is positive.
 */
using System;
using System.IO;
using System.Linq;
using MiteZa;
using MiteZa.code;
using MiteZa.io;
using MiteZa.objects;
using System.Diagnostics.CodeAnalysis;

sealed class ProjectStateController : BaseTool
{
    public readonly ITreeNode panel;
    public ProjectStateController(ITreeNode node) : base(node, ResourceStrings.MeshRepair())
    {
        this.panel = node;
        panel.AddExpandedChanged(OnExpandedChanged);
        // Path of the repair executable in the application folder. When options are ready and this
        // file exists, the panel starts selected and collapsed; otherwise it starts unselected and
        // expanded.
        String st2 = AppHost.GetExecutableFolder() + StringTable.GetString(-1394823880) + MeshRepairJob.ExecutableName;
        if (AppHost.GetOptions().IsReady())
        {
            if (File.Exists(st2))
            {
                panel.SetSelected(true);
                panel.SetExpanded(false);
            }
            else
            {
                panel.SetSelected(false);
                panel.SetExpanded(true);
            }
        }
        else
        {
            panel.SetSelected(false);
            panel.SetExpanded(true);
        }
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
        MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
        RefreshState();
    }

    private void OnExpandedChanged(Object a, EventArgs d)
    {
        // The button doubles as state: while it reads Cancel, a click cancels the job instead of
        // starting another.
        if (panel.GetTitle() == ResourceStrings.Cancel())
            CancelJob();
        else
        {
            // Starts nothing if the linked selected parts cannot be combined.
            if (!ItemCommands.TryCombineLinked(Workspace.GetSelectedParts().ToList()))
                return;
            panel.SetLabel(String.Empty);
            isRunning = true;
            // The panel's expanded state is read at the moment of the click and passed to the job
            // as its last argument.
            Workspace.SetSliceCache(new MeshRepairJob(OnLogMessage, OnRepairCompleted, Workspace.GetSelectedParts().ToList(), panel.IsExpanded()));
            StartRunning(ResourceStrings.Cancel());
        }
    }
    private void OnClosed(ClosedMessage a)
    {
        CancelJob();
    }
    private void OnRepairCompleted(bool a, object d, string e)
    {
        RunOnUi((IUiDispatcher)panel, delegate
        {
            // An error string takes priority. Only without one, and only when a is false and a
            // result is present, is the repair command run and its messages shown.
            if (!string.IsNullOrEmpty(e))
                Workspace.GetMessageWindow().ShowMessage(e);
            else
                if (!a && d != null)
            {
                RepairResult k = (RepairResult)d;

                if (k.GetCommand() != null)
                    if (k.GetCommand().HasChildren())
                        Workspace.Scene.ExecuteCommand(k.GetCommand(), false);
                if (k.GetMessages() != null)
                {
                    String sr = String.Empty;
                    // Joins the messages one per line, each followed by a newline, including the
                    // last.
                    foreach (String s in k.GetMessages())
                        sr += s + Environment.NewLine;
                    panel.SetLabel(sr);
                }

            }
            SetStatus(ResourceStrings.MeshRepair());
        });
    }

    private void OnStateChanged(Object a, EventArgs d)
    {
        // Skips the refresh triggered by RefreshState's own change to the panel, which would
        // otherwise re-enter it.
        if (isUpdating)
            return;
        RefreshState();
    }
    private void OnBatchChanged(BatchChangedArgs a)
    {
        RefreshState();
    }
    protected override void RefreshState()
    {
        // As in the other tool panels, the panel is left as the running repair set it.
        if (Workspace.GetSliceCache() == null)
        {
            isUpdating = true;
            panel.SetEnabled(Workspace.GetTotalVolume() > 0);
            Workspace.GetTotalVolume();
            isUpdating = false;
        }
    }
    public override void Dispose()
    {
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
        MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
    }
}
