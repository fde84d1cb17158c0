/*
 * Starts a blank document. With nothing to undo it resets at once; otherwise it asks the user, and
 * Yes hands off to the save command while No resets immediately. The perspective view's zoom is
 * reset afterward unless the dialog was cancelled.
 */
using System;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command("New", SettingsCategory.File, "Start with a new blank document.", 0)]
internal sealed class NewDocumentCommand : CommandBase
{
    #region Methods

    public NewDocumentCommand()
        : base(StringTable.GetString(-1394805584))
    {
        SetCategory(StringTable.GetString(-1394861246));
        SetGroup(StringTable.GetString(-1394861246));
        SetImage(BitmapCache.GetCachedBitmap152());
        SetShortcut(KeyService.FKey.Escape | KeyService.FKey.F3 | KeyService.FKey.F7 | KeyService.FKey.A | KeyService.FKey.Control);
    }

    protected
        override
        void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        // An undo count of zero is taken as no unsaved edits, so no question is asked.
        if (Workspace.Scene.GetUndoCount() == 0)
        {
            FileImportExport.ResetDocument();
        }
        else
        {
            //ask yes no, new 3d scene
            bool? answer =
                AppHost.GetTheme()
                    .ResolveFlag(ResourceStrings.NewSceneQuestion(),
                        ResourceStrings.NewSceneTitle());
            // A null answer means the dialog was cancelled: nothing is reset and the zoom reset
            // below is skipped.
            if (answer == null)
            {
                return;
            }
            bool? x6 = answer;
            // Yes saves first and resets the document once the save has finished; No resets it now.
            if (x6.GetValueOrDefault() == true && x6.HasValue)
            {
                ToolBarRegistry.SaveCommand.SetDocumentFlags(true, false);
            }
            else
            {
                x6 = answer;
                if (x6.GetValueOrDefault() == false && x6.HasValue)
                {
                    FileImportExport.ResetDocument();
                }
            }
        }

        ToolBarRegistry.PerspectiveViewCommand.SetZoom(null, null);

        return;
    }
    #endregion
}
