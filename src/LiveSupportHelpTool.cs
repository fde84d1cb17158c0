/*
 * Command that toggles the workspace's live support help setting. It keeps its check mark and
 * image in step with that setting and redraws the canvas after each toggle.
 */
using System;

[CommandAttribute (SettingsCategory . View , "The live support helper guides you in placing supports. It shows you a live preview of the support to place." , 0) ]
 internal sealed class LiveSupportHelpTool : CommandBase{ 
 public LiveSupportHelpTool () : base (StringTable . lkx (-1394786849) ) {
// Syncing here makes the initial image and check mark match the stored setting.
SetText (StringTable . lkx (-1394856297) ) ; SetToolTip (StringTable . lkx (-1394847184) ); RefreshState () ;} 
 [FlagAttribute (1)] protected override void OnExecute (EventArgs a) { 
// The setting is flipped before refreshing, so the image and check mark show the new value. The
// redraw makes the change visible at once.
base . OnExecute (a) ; Workspace . GetSettings () . LiveSupportHelp = ! Workspace . GetSettings () . LiveSupportHelp ; RefreshState () ; AppHost.GetStorage().Canvas.Redraw(false) ; } 
 public override void RefreshState () {
SetImage (Workspace . GetSettings () . LiveSupportHelp ? BitmapCache . GetCachedBitmap062 () : BitmapCache . GetCachedBitmap063 () ); SetChecked (Workspace . GetSettings () . LiveSupportHelp ) ; } }
