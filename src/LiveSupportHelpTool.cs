using System;

[CommandAttribute (SettingsCategory . View , "The live support helper guides you in placing supports. It shows you a live preview of the support to place." , 0) ]
 internal sealed class LiveSupportHelpTool : CommandBase{ 
 public LiveSupportHelpTool () : base (StringTable . lkx (-1394786849) ) {
__n4c6731ffd73cfe568e5ec642 (StringTable . lkx (-1394856297) ) ; __nd6d022481dfdfb593a230239 (StringTable . lkx (-1394847184) ); RefreshState () ;} 
 [FlagAttribute (1)] protected override void OnActivated (EventArgs a) { 
// The flag is flipped before RefreshState so the icon and checked state show the new value.
base . OnActivated (a) ; Workspace . onv () . LiveSupportHelp = ! Workspace . onv () . LiveSupportHelp ; RefreshState () ; AppHost . een () . ntx . uan (false) ; } 
 public override void RefreshState () {
// Icon and checked state both follow the LiveSupportHelp flag, so calling this after any outside
// change keeps the toolbar in step.
__n1b779ccf08241e30e9e18706 (Workspace . onv () . LiveSupportHelp ? BitmapCache . GetCachedBitmap062 () : BitmapCache . GetCachedBitmap063 () ); __nfa7175357b489c8dcdc0dd08 (Workspace . onv () . LiveSupportHelp ) ; } }
