/*
 * A checkable command that switches the workspace to the multi-sprue tool, and later turns the
 * canvas picks into one support added through the scene's command execution.
 */
using System;
using System.Linq;
using MiteZa.objects;

internal sealed class ItemSelectionView : CommandBase
{
    public ItemSelectionView() : base(StringTable.GetString(-1394788307))
    {
        SetText(StringTable.GetString(-1394843312));
        SetToolTip(StringTable.GetString(-1394843312));
        SetImage(BitmapCache.GetCachedBitmap090());
        SetCheckable(true);
    }

    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        SetActiveTool(Workspace.ToolKind.MultiSprue);
    }

    public void SubmitSelectedItems()
    {
        // With no picks nothing happens. Otherwise the first pick's model owns the support, and
        // starts and ends are taken in pick order so their two lists stay index-aligned.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            Workspace.BeginEdit();
            StlModel fe = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
            MultiSprueSupport v = new MultiSprueSupport(fe,
                AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(p => p.Start).ToList(),
                AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(p => p.End).ToList());
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(fe, v), false);
            AppHost.GetStorage().Canvas.ClearPicks();
            SetActiveTool(Workspace.ToolKind.None);
        }
    }
}
