using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using MiteZa.fservices.KeyService;
using SkiaSharp;

/// <summary>
/// Draws a single uploaded vertex set as points; UploadVertices fills PrimaryHandle with the vertex
/// array, SecondaryHandle with the buffer and SpareHandle with the vertex count, and both draw
/// methods depend on these values.
/// </summary>
public sealed class MeshRenderer : ManagedHandleBase
{
    public void DrawBatch(Matrix4 transform, ColorVector color, float width)
    {
        // A PrimaryHandle of -1 means no vertices were uploaded, so there is nothing to bind or
        // draw.
        if (PrimaryHandle == -1)
        {
            return;
        }
        // The input service is given the transform, color and width before the draw, and Unbind at
        // the end releases it again.
        ServiceRegistry.GetInput().Draw(transform, color, width);
        AppHost.GetClock().SetMode(PrimaryHandle);
        // SpareHandle holds the vertex count stored by UploadVertices, so the draw covers every
        // uploaded vertex from index 0.
        AppHost.GetClock().DrawArrays(DrawMode.Points, 0, SpareHandle);
        // Passing 0 to SetMode releases the vertex array again, so later drawing does not use this
        // mesh's state.
        AppHost.GetClock().SetMode(0);
        ServiceRegistry.GetInput().Unbind();
    }

    public void DrawPrimitive(Matrix4 transform, uint id)
    {
        if (PrimaryHandle == -1)
        {
            return;
        }
        // This path goes through the camera service with the id, false and a fixed 20f in place of
        // a color and width, but it still ends with the input service's Unbind.
        ServiceRegistry.GetCamera().Render(transform, id, false, 20f);
        AppHost.GetClock().SetMode(PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Points, 0, SpareHandle);
        AppHost.GetClock().SetMode(0);
        ServiceRegistry.GetInput().Unbind();
    }

    public void UploadVertices(Vector33[] vertices)
    {
        // Off the main thread the upload is skipped completely, so PrimaryHandle and SpareHandle
        // keep their earlier values.
        if (!ItemCommands.IsOnMainThread())
        {
            return;
        }
        // The count is stored before any handle is created, so the draw methods read the length of
        // this array.
        SpareHandle = vertices.Length;
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        // The handle returned by GetStatus becomes SecondaryHandle and is then bound as the array
        // buffer that receives the data.
        SecondaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        // The byte size is the vertex count times the per-vertex size; for example, 100 vertices
        // give 100 * Vector33.SizeInBytes bytes.
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(vertices.Length * Vector33.SizeInBytes), vertices, BufferUsage.StaticDraw);
        // Declares slot 0 as three floats per vertex with a stride of one vertex and offset 0, and
        // the next line enables that same slot.
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        // The vertex array is released before the buffer, while the array is still bound with this
        // layout.
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }

    public static void RenderBatch(Vector33 position, ColorVector color, float width)
    {
        // Returns quietly when the shared PointMesh in storage has no handle yet.
        if (!AppHost.GetStorage().Primitives.PointMesh.HasPrimaryHandle())
        {
            return;
        }
        MeshRenderer renderer = AppHost.GetStorage().Primitives.PointMesh;
        // The world position becomes a translation matrix, so the stored vertices are drawn
        // shifted to that point.
        renderer.DrawBatch(Matrix4.CreateTranslation(position), color, width);
    }

    public static void RenderPrimitive(Vector33 position, uint id)
    {
        if (!AppHost.GetStorage().Primitives.PointMesh.HasPrimaryHandle())
        {
            return;
        }
        MeshRenderer renderer = AppHost.GetStorage().Primitives.PointMesh;
        renderer.DrawPrimitive(Matrix4.CreateTranslation(position), id);
    }
}

[Command("Delete entire support", SettingsCategory.Edit, "Will delete the entire support of which only a part may be selected.", 0)]
internal sealed class DeleteSupportCommand : CommandBase
{
    public DeleteSupportCommand() : base(StringTable.GetString(-1394805488))
    {
        SetText(StringTable.GetString(-1394818833));
        SetToolTip(StringTable.GetString(-1394818833));
        // The shortcut is the bitwise OR of all four FKey flags.
        SetShortcut(FKey.F3 | FKey.F7 | FKey.OemBackslash | FKey.Control);
        SetVisible(true);
        SetVisible(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        ActionBatch batch = new ActionBatch();
        foreach (StlModel model in Workspace.Parts)
        {
            // For each part, only the attachments whose IsLocked returns true are removed; ToList
            // materializes the filtered set before removal commands are built for it.
            foreach (AttachableBase support in model.GetAttachments().Where(item => item.IsLocked()).ToList())
            {
                batch.Add(new RemoveConnectorCommand(model, support));
            }
        }
        // Runs the batch only when at least one removal was queued, so an empty batch never
        // reaches the scene.
        if (batch.HasChildren())
        {
            Workspace.Scene.ExecuteCommand(batch, false);
        }
        AppHost.GetStorage().RefreshCurrentTool();
        AppHost.GetStorage().RefreshCurrentTool();
    }
}

internal sealed class CreateSupportCommand : CommandBase
{
    public CreateSupportCommand() : base(StringTable.GetString(-1394787873))
    {
        SetText(StringTable.GetString(-1394843314));
        SetToolTip(StringTable.GetString(-1394843314));
        SetImage(BitmapCache.GetCachedBitmap095());
        SetCheckable(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // Executing the command only switches the active tool; supports are created later in
        // CreateFromSelection.
        SetActiveTool(Workspace.ToolKind.SprueRing);
    }

    public void CreateFromSelection()
    {
        // Needs at least one picked point, because the model is taken from the first pick.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            Workspace.PrepareChange();
            StlModel model = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
            List<NodeInput> inputs = AppHost.GetStorage().Canvas.PickedPoints.GetItems();
            // Every pick contributes its Start point, all under the first pick's model, and the
            // settings argument is null.
            SprueRing ring = new SprueRing(model, inputs.Select(input => input.Start).ToList(), (FSprueRingSettings)null);
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, ring), false);
            // Picks are cleared and the tool reset only after the support command has run.
            AppHost.GetStorage().Canvas.ClearPicks();
            SetActiveTool(Workspace.ToolKind.None);
        }
    }
}

internal sealed class ExportFormatAttribute : Attribute
{
    private bool isHidden;
    private string category;

    public bool IsHidden
    {
        get => isHidden;
        set => isHidden = value;
    }

    public string Category
    {
        get => category;
        set => category = value;
    }

    public string Extension { get; set; }

    public bool IsEditable { get; set; }

    /// <summary>
    /// The attribute of one slice format; null when it has none.
    /// </summary>
    public static ExportFormatAttribute Of(MiteZa.fsettings.SliceFormat format)
    {
        // The enum value is turned into its field name; a value with no named member gives digits,
        // GetField returns null and GetCustomAttribute throws on the null member.
        return (ExportFormatAttribute)GetCustomAttribute(typeof(MiteZa.fsettings.SliceFormat).GetField(format.ToString()), typeof(ExportFormatAttribute));
    }
}

internal sealed class CornerSketch : SceneBase
{
    public CornerSketch(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Three shades are derived from the text color: offset by 60, the color itself, and offset
        // by 30.
        DrawDownCubeFaces(DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 60), RenderDefaults.GetTextColor(), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
    }
}

internal sealed class TriangleSketch : SceneBase
{
    public TriangleSketch(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKColor lineColor = SKColors.Black;
        float lineWidth = 2f;
        // Coordinates lie in the unit square from 0 to 1.
        DrawLine(0f, 0.6f, 0.2f, 0.6f, lineColor, lineWidth);
        DrawLine(0.2f, 0.6f, 0.7f, 0.2f, lineColor, lineWidth);
        DrawLine(0.4f, 0.6f, 0.7f, 0.8f, lineColor, lineWidth);
        SKPoint[] upperArrow = new SKPoint[]
        {
            new SKPoint(0.7f, 0),
            new SKPoint(0.7f, 0.4f),
            new SKPoint(1f, 0.2f)
        };
        DrawPolygon(upperArrow, lineColor, false, StringTable.GetString(-1394830532));
        SKPoint[] lowerArrow = new SKPoint[]
        {
            new SKPoint(0.7f, 0.6f),
            new SKPoint(0.7f, 1f),
            new SKPoint(1f, 0.8f)
        };
        DrawPolygon(lowerArrow, lineColor, false, StringTable.GetString(-1394830532));
    }
}

internal sealed class CurveSketch : SceneBase
{
    public CurveSketch(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKPoint[] outline = new SKPoint[]
        {
            new SKPoint(0, 0),
            new SKPoint(0, 0.5f),
            new SKPoint(0.25f, 0.9f),
            new SKPoint(0.6f, 0.5f),
            new SKPoint(1f, 0.5f),
            new SKPoint(1f, 0)
        };
        // The outline is drawn first in light gray, then the three shared points are drawn again
        // in darker gray on top.
        DrawPolygon(outline, SKColors.LightGray, false, StringTable.GetString(-1394830532));
        SKPoint[] curve = new SKPoint[]
        {
            new SKPoint(0, 0.5f),
            new SKPoint(0.25f, 0.9f),
            new SKPoint(0.6f, 0.5f)
        };
        DrawPolygon(curve, SKColors.Gray, false, StringTable.GetString(-1394830532));
    }
}

public sealed class SupportGroup
{
    public List<Contour> Parts = new();

    /// <summary>
    /// Compares every pair with == and returns on the first match, so the cost grows with the
    /// product of both counts.
    /// </summary>
    public bool SharesItemWith(SupportGroup other)
    {
        foreach (Contour part in Parts)
        {
            foreach (Contour otherPart in other.Parts)
            {
                if (part == otherPart) { return true; }
            }
        }
        return false;
    }

    public void RemoveItemsOf(SupportGroup other)
    {
        // Each of the other group's parts is passed to PointConverter.RemoveItem with this group's
        // list; the other group is left unchanged.
        foreach (Contour part in other.Parts)
        {
            PointConverter.RemoveItem<Contour>(Parts, part);
        }
    }

    /// <summary>
    /// True exactly when Parts holds at least one contour.
    /// </summary>
    public bool HasItems()
    {
        if (Parts.Count == 0)
        {
            return false;
        }

        return true;
    }
}
