/*
 * A checkable command that switches the workspace to triangle selection and, through
 * GenerateSupports, turns the selected triangles into a support area on their model.
 * GenerateSupports reads the canvas selection held in AppHost storage and projects the triangle
 * vertices onto XY. It builds an outline from those points and hands the area to the scene as an
 * AddSupportCommand. It then clears the selection and resets the active tool, so triangles must be
 * selected before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.io;
using MiteZa.ui;
using MiteZa.objects;

[Command(SettingsCategory.Supports, "This support generates a solid volume below a critical area. Select a critical area by selecting a triangle. Hold the shift select multiple triangles suppressing the message to select an entire critical area. Once selected you can select the triangles again individually to delete them. This way you can very accurately decide which parts of your model to support. You can also drag select with your mouse to select an area of triangles at once. Hold the shift key and drag to select them again for deletion. Press enter to generate the geometry.", 0)]
internal sealed class CriticalAreaSupportTool : SkinReset
{
    public CriticalAreaSupportTool() : base(StringTable.lkx(-1394792558))
    {
        SetText(StringTable.lkx(-1394808634));
        SetToolTip(StringTable.lkx(-1394808634));
        SetImage(BitmapCache.GetCachedBitmap044());
        SetCheckable(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        // Executing only switches tools; the geometry is built later by GenerateSupports.
        SetActiveTool(Workspace.ToolKind.TriangleSelection);
    }

    public void GenerateSupports()
    {
        Workspace.NotifyEditorSupportChanged();

        // With no selection it returns here, after the support-change notification has already
        // fired.
        if (AppHost.GetStorage().Canvas.SelectedTriangles.GetCount() == 0)
            return;

        // The model is found from the first selected triangle's parent id only, though every
        // selected triangle still feeds the outline below.
        var model = Workspace.Stls.FirstOrDefault(x => x.GetId().Equals(AppHost.GetStorage().Canvas.SelectedTriangles.GetItems().First().GetParentId()));

        // If no loaded model matches, nothing is built and edit mode is never entered.
        if (model == null)
            return;

        ItemCommands.EnterEditMode();

        var points = new List<Vector2>();
        // The bounds start inverted so the first vertex sets both corners.
        var max = new Vector33(float.MinValue);
        var min = new Vector33(float.MaxValue);

        foreach (Triangle2 triangle in AppHost.GetStorage().Canvas.SelectedTriangles.GetItems())
        {
            // Only X and Y go into the outline points; Z survives just in the min and max bounds.
            points.Add(triangle.GetVertex0().Xy());
            points.Add(triangle.GetVertex1().Xy());
            points.Add(triangle.GetVertex2().Xy());

            max = Vector33.Max(triangle.GetVertex0(), max);
            max = Vector33.Max(triangle.GetVertex1(), max);
            max = Vector33.Max(triangle.GetVertex2(), max);

            min = Vector33.Min(triangle.GetVertex0(), min);
            min = Vector33.Min(triangle.GetVertex1(), min);
            min = Vector33.Min(triangle.GetVertex2(), min);
        }

        var outline = new List<Vector2>();
        try
        {
            // If building the hull throws, the XY bounding rectangle is used instead: vertices
            // spanning x 1..4 and y 2..5 give (1,2), (4,2), (4,5), (1,5) in that order.
            outline = OutlineBuilder.ComputeHull(points);
        }
        catch (Exception)
        {
            outline.Add(new Vector2(min.X, min.Y));
            outline.Add(new Vector2(max.X, min.Y));
            outline.Add(new Vector2(max.X, max.Y));
            outline.Add(new Vector2(min.X, max.Y));
        }

        // The area is placed at the highest Z among the selected vertices.
        var area = new SupportArea(model, outline, max.Z);
        Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, area), false);

        // Clearing the selection here means the next use starts with nothing selected.
        AppHost.GetStorage().Canvas.SelectedTriangles.Clear();

        ItemCommands.ExitEditMode();

        SetActiveTool(Workspace.ToolKind.None);
    }
}
