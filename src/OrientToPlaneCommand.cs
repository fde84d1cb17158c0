using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// orient object action
/// </summary>
[Command(SettingsCategory.Move, "The orient to plane command allows you to select 3 or more points on a part to align it to the plane closest to those points", 0)]
sealed class OrientToPlaneCommand : CommandBase
{
    /// <summary>
    /// constructor
    /// </summary>
    public OrientToPlaneCommand() : base(StringTable.GetString(-1394806371))
    {
        base.SetText("orient_16x16.png");
        base.SetToolTip("orient_16x16.png");
        base.SetImage(BitmapCache.GetCachedBitmap036());
        this.AddedInVersion = 1038;
    }

    /// <summary>
    /// show options
    /// </summary>
    /// <param name="e"></param>
    protected override void OnExecute(System.EventArgs e)
    {
        base.OnExecute(e);
        // The edge tool collects picks whose Start points feed the plane fit and whose End vectors
        // pick the side of the normal.
        SetActiveTool(Workspace.ToolKind.Edge);
    }
    /// <summary>
    /// do orient part
    /// </summary>
    public void Execute()
    {
        // With no picks nothing happens. With 1 or 2 picks a message is shown and the picks are
        // kept. A plane needs at least 3.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() < 3)
            {
                AppHost.GetTheme().ShowWarning(ResourceStrings.PickThreePoints());
                return;
            }
            // The part comes from the first pick only; points from every pick go into the fit.
            var part = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
            if (part.GetPartState() != 0)
            {
                SetActiveTool(Workspace.ToolKind.None);
                return;
            }
            if (!ItemCommands.FindItemGroup(part)) return;
            List<Vector33> selectedPoints = AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(_ => _.Start).ToList();
            // When no plane is returned, the part is not moved, but the picks are still cleared
            // and the tool still ends.
            SlicePlane? plane = GeometryQueries.FitPlane(selectedPoints);
            if (plane.HasValue)
            {
                Vector33 sum = Vector33.Empty2;
                AppHost.GetStorage().Canvas.PickedPoints.GetItems().ForEach(_ => sum += _.End);
                Vector33 normal = plane.Value.GetNormal();
                var dot = MathHelper.AngleBetween(sum, plane.Value.GetNormal());
                // When AngleBetween of the summed End vectors and the normal exceeds 90, the normal is
                // flipped, so its side follows the picked End vectors.
                if (dot > 90f)
                {
                    normal = plane.Value.GetNormal() * -1f;
                }
                ItemCommands.EnterEditMode();
                // isAutoRotate is true only around each transform, and RebuildScene runs after each one.
                // Keep the two steps in this order.
                Workspace.isAutoRotate = true;
                // Rotates the fitted normal onto (0,0,-1), so the picked face ends up facing down.
                part.ApplyMatrix(Mate.AxisRotation(normal, new Vector33(0f, 0f, -1f), part.GetCachedBounds().GetCenter()));
                Workspace.isAutoRotate = false;
                Workspace.RebuildScene();

                Workspace.isAutoRotate = true;
                part.PlaceOnPlatform(0f);
                Workspace.isAutoRotate = false;
                Workspace.RebuildScene();
            }
            AppHost.GetStorage().Canvas.ClearPicks();
            ItemCommands.ExitEditMode();
            SetActiveTool(Workspace.ToolKind.None);
        }
    }
}
