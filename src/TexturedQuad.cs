/*
 * Draws quads through vertex buffers that it builds itself, and adds three small scenes that draw
 * with SkiaSharp colors and points. SetGeometry uploads positions and texture coordinates between
 * SetMode(PrimaryHandle) and SetMode(0), and stores the vertex count in SpareHandle. The instance
 * Draw overloads wrap the bare Draw in a Begin/Unbind pair on the animation service. The static
 * DrawShared methods do the same with the storage's UnitQuad, which is scaled, rotated and moved
 * for each call.
 */
using SkiaSharp;

public sealed class TexturedQuad : ManagedHandleBase
{
    /// <summary>
    /// Does nothing while PrimaryHandle is -1, so a quad drawn before SetGeometry has stored a
    /// handle issues no calls. SpareHandle, the vertex count written by SetGeometry, is the draw
    /// count.
    /// </summary>
    public void Draw()
    {
        var quad = this;
        if (quad.PrimaryHandle == -1)
            return;

        AppHost.GetClock().SetMode(quad.PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Quads, 0, quad.SpareHandle);
        AppHost.GetClock().SetMode(0);
    }
    public void Draw(Matrix4 transform)
    {
        // The color-less overload always passes opaque black with the flag false, while the Color4
        // overload passes the caller's color with the flag true.
        ServiceRegistry.GetAnimation().Begin(transform, new Color4(0.0f, 0.0f, 0.0f, 1.0f), false);
        Draw();
        ServiceRegistry.GetAnimation().Unbind();
    }
    public void Draw(Matrix4 transform, Color4 color)
    {
        ServiceRegistry.GetAnimation().Begin(transform, color, true);
        Draw();
        ServiceRegistry.GetAnimation().Unbind();
    }
    /// <summary>
    /// The fifth argument is never read. The scale matrix is multiplied before the translation.
    /// </summary>
    public void Draw(float width, float height, float x, float y, float unused) => Draw(Matrix4.CreateScale(width, height, 1.0f) * Matrix4.CreateTranslation(x, y, 0.0f));
    public void Draw(float width, float height, float x, float y, float unused, Color4 color) => Draw(Matrix4.CreateScale(width, height, 1.0f) * Matrix4.CreateTranslation(x, y, 0.0f), color);
    public static void DrawShared(Vector33 position, float width, float height, Vector33 rotation)
    {
        // Draws the UnitQuad held in storage, not this instance, and returns silently when that
        // quad has no primary handle.
        if (AppHost.GetStorage().Primitives.UnitQuad.HasPrimaryHandle() == false)
            return;

        var transform = Matrix4.CreateScale(width, height, 1.0f) * Mate.AxisRotation(Vector33.DefaultAxis, rotation, Vector33.Empty2) * Matrix4.CreateTranslation(position);
        ServiceRegistry.GetAnimation().Begin(transform, new Color4(1.0f, 1.0f, 1.0f, 1.0f), false);
        AppHost.GetStorage().Primitives.UnitQuad.Draw();
        ServiceRegistry.GetAnimation().Unbind();
    }
    public static void DrawShared(Vector33 position, float width, float height, Vector33 rotation, Color4 color)
    {
        if (AppHost.GetStorage().Primitives.UnitQuad.HasPrimaryHandle() == false)
            return;

        var transform = Matrix4.CreateScale(width, height, 1.0f) * Mate.AxisRotation(Vector33.DefaultAxis, rotation, Vector33.Empty2) * Matrix4.CreateTranslation(position);
        ServiceRegistry.GetAnimation().Begin(transform, color, true);
        AppHost.GetStorage().Primitives.UnitQuad.Draw();
        ServiceRegistry.GetAnimation().Unbind();
    }
    public static void DrawSharedWithFonts(Vector33 position, float width, float height, Vector33 rotation, uint value)
    {
        if (AppHost.GetStorage().Primitives.UnitQuad.HasPrimaryHandle() == false)
            return;

        var transform = Matrix4.CreateScale(width, height, 1.0f) * Mate.AxisRotation(Vector33.DefaultAxis, rotation, Vector33.Empty2) * Matrix4.CreateTranslation(position);
        // Same setup as DrawShared, but it binds the fonts service and passes the caller's uint
        // value in place of a color.
        ServiceRegistry.GetFonts().Begin(transform, value, false);
        AppHost.GetStorage().Primitives.UnitQuad.Draw();
        ServiceRegistry.GetFonts().Unbind();
    }
    public void SetGeometry(Vector33[] positions)
    {
        // Texture coordinates go round each group of four vertices as (0,0), (1,0), (1,1), (0,1).
        // The loop covers only whole groups, so with 6 positions it fills indices 0–3, and indices
        // 4 and 5 keep their default value.
        var texCoords = new Vector2[positions.Length];
        for (var i = 0; i < texCoords.Length / 4; i++)
        {
            texCoords[i * 4] = new Vector2(0.0f, 0.0f);
            texCoords[i * 4 + 1] = new Vector2(1.0f, 0.0f);
            texCoords[i * 4 + 2] = new Vector2(1.0f, 1.0f);
            texCoords[i * 4 + 3] = new Vector2(0.0f, 1.0f);
        }

        SetGeometry(positions, texCoords);
    }

    public void SetGeometry(System.Collections.Generic.List<BoundingBox> boxes, float z)
    {
        var positions = new Vector33[boxes.Count * 4];
        var index = 0;
        foreach (var box in boxes)
        {
            // Corners run min-min, max-min, max-max, min-max, the same order as the texture
            // coordinates above. Each box therefore maps the full 0–1 texture, and all of them lie
            // on the plane z.
            positions[index * 4] = new Vector33(box.Min.X, box.Min.Y, z);
            positions[index * 4 + 1] = new Vector33(box.Max.X, box.Min.Y, z);
            positions[index * 4 + 2] = new Vector33(box.Max.X, box.Max.Y, z);
            positions[index * 4 + 3] = new Vector33(box.Min.X, box.Max.Y, z);
            index++;
        }

        SetGeometry(positions);
    }

    public void SetGeometry(Vector33[] positions, Vector2[] texCoords)
    {
        // Off the main thread the call returns without changing any handle.
        if (ItemCommands.IsOnMainThread() == false)
            return;

        // Draw later reads this as its vertex count.
        SpareHandle = positions.Length;
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        SecondaryHandle = AppHost.GetClock().GetStatus();
        TertiaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, (System.IntPtr)(positions.Length * Vector33.SizeInBytes), positions, BufferUsage.StaticDraw);
        // Sets up slot 0 as 3 floats per vertex, not normalized, with a stride of one Vector33,
        // while the position buffer is bound. The slot is then enabled.
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
        AppHost.GetClock().BufferData<Vector2>(BufferTarget.ArrayBuffer, (System.IntPtr)(texCoords.Length * Vector2.SizeInBytes), texCoords, BufferUsage.StaticDraw);
        // Slot 1 takes 2 floats per vertex from the texture coordinate buffer, passed with the
        // flag true.
        AppHost.GetClock().DrawElements(1, 2, ComponentType.Float, true, Vector2.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(1);
        // Clears the mode and the buffer binding so later calls do not change this quad's setup.
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }
}

internal sealed class ColorGradientSample : SceneBase
{
    public ColorGradientSample(int reso) : base(reso)
    {
    }

    /// <summary>
    /// Both side colors use the same offset of 30 from the text color, and the first argument uses
    /// 60.
    /// </summary>
    protected override void DrawScene() => DrawDownCubeFaces(DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 60), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
}

internal sealed class RectAndCircleSample : SceneBase
{
    public RectAndCircleSample(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0.0f, 0.0f, 0.9f, 0.9f, SKColors.Black, true, 1.0f);
        // The dot sits at (0.45, 0.45), which is the midpoint of the range 0 to 0.9 on both axes.
        DrawDot(new SKPoint(0.45f, 0.45f), 0.2f, SKColors.Red, false);
    }
}

internal sealed class PathSample : SceneBase
{
    public PathSample(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        var outline = new SKPoint[] {new SKPoint(0.0f, 0.0f), new SKPoint(0.0f, 0.5f), new SKPoint(0.25f, 0.9f), new SKPoint(0.6f, 0.5f), new SKPoint(1.0f, 0.5f), new SKPoint(1.0f, 0.0f)};
        var outlineColor = RenderDefaults.GetTextColor();
        var outlineFlag = false;
        var outlineLabel = StringTable.GetString(-1394830532);
        DrawPolygon(outline, outlineColor, outlineFlag, outlineLabel);
        // Uses the outline's second, third and fourth points. It is drawn after the outline, so it
        // colors the peak region over it. Both polygons use the same string table key for their
        // label.
        var peak = new SKPoint[] {new SKPoint(0.0f, 0.5f), new SKPoint(0.25f, 0.9f), new SKPoint(0.6f, 0.5f)};
        var peakColor = SKColors.PaleVioletRed;
        var peakFlag = false;
        var peakLabel = StringTable.GetString(-1394830532);
        DrawPolygon(peak, peakColor, peakFlag, peakLabel);
    }
}
