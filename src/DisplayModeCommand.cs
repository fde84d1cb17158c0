/// <summary>
/// A hidden command whose execution runs the base handling and then makes THINGI_SEARCH the
/// workspace's active tool.
/// </summary>
internal sealed class DisplayModeCommand : CommandBase
{
    protected override void OnExecute(System.EventArgs e)
    {
        base.OnExecute(e);
        this.SetActiveTool(Workspace.ToolKind.THINGI_SEARCH);
    }

    public DisplayModeCommand() : base(StringTable.Get(-1394792622))
    {
        this.SetVisible(false);
    }
}
