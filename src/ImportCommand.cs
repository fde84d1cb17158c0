using System;
using MiteZa.fservices.KeyService;

#nullable disable

[Command("Import", SettingsCategory.File, "Import a file into the current document.", 0)]
internal sealed class ImportCommand : CommandBase
{
  public ImportCommand()
    : base(StringTable.GetString(-1394805603))
  {
    // The same string table entry feeds both setters.
    this.__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394859166));
    this.__nd6d022481dfdfb593a230239(StringTable.GetString(-1394859166));
    this.__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap154());
    // The flags combine F7, A and Control into one shortcut value.
    this.__n96393220e94fb667439825c3(FKey.F7 | FKey.A | FKey.Control);
    this.__n063aafb7528ec15abd1f692e(true);
  }

  [FlagAttribute(1)]
  protected override void OnExecuted(EventArgs e)
  {
    // The base handling runs before the toolbar call.
    base.OnExecuted(e);
    ToolBarRegistry.ski.wct(true);
  }
}
