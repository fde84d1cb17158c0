/*
 * Asks for a z bleed correction value and applies it to every selected part as one batch. The
 * prompt starts from the print profile's ZBleedCorrection and ZBleedIgnoreBottom values. Each part
 * gets a StyleApplier that carries the entered value and the checkbox state.
 */
using System;
using System.Collections.Generic;
using MiteZa.objects;
using SkiaSharp;

[Command(SettingsCategory.Mesh, "\nIf you notice in arches of your printed models you have to much material there is a change that you experience 'z bleed'. \nThe light penetrates to deep into the resin thereby exposing extra material in other layers than the current projected layer. \nYou can try to reduce this over exposure by applying a little correction.\n<br /><br />\nThis setting or command applies a correction to prevent over exposure of downward facing surfaces. \nIt compresses the mesh in vertical direction depending on face angle. A full downward face gets the full correction. A partially downward face only \n<br /><br />\nMake sure when using this function as a command in the editor that it is not enabled as a setting in the print profile. This would result in double correction.\n", 0)]
internal sealed class ZBleedCorrectionAction : CommandBase
{
    public ZBleedCorrectionAction()
        : base("ZBleedCommand")
    {
        SetText("Z Bleed");
        SetToolTip("Z Bleed");
        SetImage(BitmapCache.GetCachedBitmap108());
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs a)
    {
        float num = 1f;
        base.OnExecute(a);
        // If either check fails, the command ends silently before any dialog is shown.
        if (!ItemCommands.TrySelectStacks(true))
        {
            return;
        }
        List<StlModel> allTypesOf = Workspace.GetSelectedParts();
        if (!ItemCommands.TryCombineGroup(allTypesOf))
        {
            return;
        }
        IMessageLogger fSharedDialogsService = AppHost.GetTheme();
        string text = ResourceStrings.ZBleedCorrectionIn() + "MESHG190";
        float num2 = Workspace.GetPrintProfile().ZBleedCorrection;
        // The initial 1 in num is always replaced by the profile value before it is used.
        num = num2;

        // Item1 holds the entered text and Item2 the ignore-bottom choice, and an empty Item1 ends
        // the command with no change.
        Tuple<string, bool> tuple = fSharedDialogsService.SplitPair(text, num.ToString(StringTable.lkx(-1394850442)), true, Workspace.GetPrintProfile().ZBleedIgnoreBottom, ResourceStrings.IgnoreBottomLayers());
        if (!string.IsNullOrEmpty(tuple.Item1))
        {
            // Text that is not a number in the current culture is treated like zero.
            float enteredTime;
            if (!float.TryParse(tuple.Item1, out enteredTime) || enteredTime == 0f)
            {
                AppHost.GetTheme().ShowWarning(ResourceStrings.SelectAtLeastOnePart());
                return;
            }

            // All StyleApplier objects are queued in one ActionBatch and executed between
            // EnterEditMode and ExitEditMode, so every part changes through a single
            // ExecuteCommand call.
            ItemCommands.EnterEditMode();
            ActionBatch zBleedCorrectionCommandObject = new ActionBatch();
            allTypesOf.ForEach(delegate(StlModel t)
            {
                zBleedCorrectionCommandObject.Add(new StyleApplier(t, enteredTime, tuple.Item2));
            });
            Workspace.Scene.ExecuteCommand(zBleedCorrectionCommandObject, false);
            ItemCommands.ExitEditMode();
        }
    }
}
