/*
 * A command that, when executed, runs the base behaviour first and then switches the active tool
 * to kind 21.
 */
using System;

internal sealed class SettingsDeviceSpecificationTool : CommandBase
{

    public SettingsDeviceSpecificationTool() : base("SettingsDeviceSpecificationTool")
    {
        SetOverLayLeftSpacerWidth(false);
    }


    [Flag(1)]
    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        SetActiveTool((Workspace.ToolKind)21);
    }

}
