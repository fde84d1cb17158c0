using System;
using MiteZa.objects;
#nullable disable
[FlagAttribute2(0)]
[Command(SettingsCategory.Supports, "The single support is the most simple support. It has a foot, main column and connecting cylinder to the object. Select the object to place supports. When pressing enter you generate all meshes. When you select a single support you can edit it's properties.", 0)]
[FlagAttribute(1)]
internal sealed class SupportTool : CommandBase
{
  /// <summary>
  /// The name and two other texts come from StringTable ids. The same id is used for both calls
  /// below.
  /// </summary>
  public SupportTool()
    : base(StringTable.GetString(-1394803853))
  {
    this.__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394807911));
    this.__nd6d022481dfdfb593a230239(StringTable.GetString(-1394807911));
    this.__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap037());
    // The shortcut is a combination of flags.
    this.__n96393220e94fb667439825c3(MiteZa.fservices.KeyService.FKey.F15 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Control);
    this.xss(true);
  }

  protected override void __nb4475a1c87e868155b4d446d(EventArgs args)
  {
    base.__nb4475a1c87e868155b4d446d(args);
    // Activation switches the workspace to selection, so a model is picked before supports are
    // placed.
    this.xsw(Workspace.ToolKind.Select);
  }

  public void CreateSupports(StlModel model, Vector33 start, Vector33 end)
  {
    Workspace.onu();
    FSupportSingleSettings settings = null;
    // Settings are passed as null here.
    SingleSupport support = new SingleSupport(model, start, end, true, settings);
    // The support is added through AddSupportCommand rather than directly.
    Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, support), false);
  }
}
