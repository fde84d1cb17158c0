using System;

[Command(SettingsCategory.Move, "Copies the selected parts in a grid of rows, columns and layers.", 0)]
internal sealed class PatternCommand : CommandBase
{
    public PatternCommand() : base(ResourceStrings.PatternTitle())
    {
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<PatternController>())
        {
            PatternModel view = AppHost.Host.GetPatternModel();
            ShowTool(new PatternController(view), view);
        }
    }
}
