/*
 * Registers an always-enabled File command with text, tooltip, icon and shortcut. When run, it
 * hands off to the shared open-file command's OpenFiles with true.
 */
using System;
using MiteZa.fservices.KeyService;

#nullable disable

[Command("Import", SettingsCategory.File, "Import a file into the current document.", 0)]
internal sealed class ImportCommand : CommandBase
{
  public ImportCommand()
    : base(StringTable.GetString(-1394805603))
  {
    this.SetText(StringTable.GetString(-1394859166));
    this.SetToolTip(StringTable.GetString(-1394859166));
    this.SetImage(BitmapCache.GetCachedBitmap154());
    // The key flags are OR-ed into one combined value.
    this.SetShortcut(FKey.F7 | FKey.A | FKey.Control);
    this.SetEnabled(true);
  }

  [FlagAttribute(1)]
  protected override void OnExecute(EventArgs e)
  {
    // The base handling runs before the file dialog flow starts.
    base.OnExecute(e);
    ToolBarRegistry.OpenFileCommand.OpenFiles(true);
  }
}
