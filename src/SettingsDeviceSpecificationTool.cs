using System;

internal sealed class SettingsDeviceSpecificationTool : CommandBase
{

    public SettingsDeviceSpecificationTool() : base("SettingsDeviceSpecificationTool")
    {
        SetOverLayLeftSpacerWidth(false);
    }


    [Flag(1)]
    protected override void OnLoad(EventArgs a)
    {
        base.OnLoad(a);
        // These run after base.OnLoad, so whatever base loading sets comes first.
        SetToolKind((Workspace.ToolKind)21);
        ToolBarRegistry.Instance.SetCollapsed(true);
    }

}
