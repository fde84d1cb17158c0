/*
 * Defines a checkable command whose name, text, tooltip, icon and shortcut are set up on
 * construction, and which switches the workspace to the select tool when run. CreateSupports
 * notifies the workspace, builds a SingleSupport between two points on a model, and runs it on the
 * scene as an AddSupportCommand.
 */
using System;
using MiteZa.objects;
#nullable disable
[FlagAttribute2(0)]
[Command(SettingsCategory.Supports, "The single support is the most simple support. It has a foot, main column and connecting cylinder to the object. Select the object to place supports. When pressing enter you generate all meshes. When you select a single support you can edit it's properties.", 0)]
[FlagAttribute(1)]
internal sealed class SupportTool : CommandBase
{
  public SupportTool()
    : base(StringTable.GetString(-1394803853))
  {
    this.SetText(StringTable.GetString(-1394807911));
    this.SetToolTip(StringTable.GetString(-1394807911));
    this.SetImage(BitmapCache.GetCachedBitmap037());
    this.SetShortcut(MiteZa.fservices.KeyService.FKey.F15 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Control);
    this.SetCheckable(true);
  }

  protected override void OnExecute(EventArgs args)
  {
    base.OnExecute(args);
    this.SetActiveTool(Workspace.ToolKind.Select);
  }

  public void CreateSupports(StlModel model, Vector33 start, Vector33 end)
  {
    Workspace.NotifyEditorSupportChanged();
    // The null settings are passed unchanged to the SingleSupport constructor.
    FSupportSingleSettings settings = null;
    SingleSupport support = new SingleSupport(model, start, end, true, settings);
    Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, support), false);
  }
}
