using System;

/// <summary>
/// Opens the batch dialog, whose presenter (BatchPresenter) orients, supports, copies and arranges
/// the parts in one run; nothing else opened it. Shown as NanoDlpUploadCommand shows its dialog.
/// </summary>
[Command(SettingsCategory.Move, "Orients, supports, copies and arranges the parts in one run.", 0)]
internal sealed class BatchCommand : CommandBase
{
    public BatchCommand() : base(nameof(BatchCommand))
    {
        SetText("Batch");
        SetToolTip("Orients, supports, copies and arranges the parts in one run.");
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        new BatchPresenter(AppHost.Host.GetConnectionClient()).Refresh();
    }
}
