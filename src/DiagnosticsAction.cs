/*
 * Defines a command that, when run, gets a system summary from the host and passes it to the
 * theme's Transfer call under a diagnostics title.
 */
using System;

internal sealed class DiagnosticsAction : CommandBase
{
    public DiagnosticsAction() : base(StringTable.Get(-1394806472))
    {
        this.SetText(StringTable.Get(-1394857976));
        this.SetToolTip(StringTable.Get(-1394857976));
    }

    [FlagAttribute(1)]
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        string report = AppHost.GetSystemInfo().GetSummary();
        // The two middle arguments are passed empty; only the title and the report carry content.
        AppHost.GetTheme().Transfer(ResourceStrings.DiagnosticsTitle(), string.Empty, string.Empty, report);
    }
}
