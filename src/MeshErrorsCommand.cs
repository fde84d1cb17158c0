using System;

[Command(SettingsCategory.Mesh, "Shows the mesh errors of the parts and lets you repair them.", 0)]
internal sealed class MeshErrorsCommand : CommandBase
{
    public MeshErrorsCommand() : base(ResourceStrings.MeshErrors())
    {
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<MeshErrorController>())
        {
            ILayerSettings view = AppHost.Host.GetLayerSettings();
            ShowTool(new MeshErrorController(view), view);
        }
    }
}
