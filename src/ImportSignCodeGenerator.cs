/*
 * Draws a layered icon and wraps one slice image as a texture that can be drawn, overlaid with a
 * grid and measured. TileShape uploads its pixel bytes in the constructor and in UpdateData, and
 * keeps a Level and Color with the image. Draw renders a centered quad at depth z and records its
 * corners. When tools are not shown, it can also add a per-pixel grid in layer or slice view and a
 * selection outline. ComputeStats counts zero and nonzero bytes of a pixel buffer and turns the
 * width in millimetres into an area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;

internal sealed class IconDrawing : SceneBase
{
    public IconDrawing(int reso) : base(reso)
    {
    }

    /// <summary>
    /// Gray and light gray rectangles, text-colored crossing lines and a bar, and two green lines
    /// meet at a gray dot at (0.5, 0.9).
    /// </summary>
    protected override void DrawScene()
    {
        DrawRectangle(0.2f, 0.1f, 0.6f, 0.6f, SKColors.LightGray, false, 1f);
        DrawLine(0.4f, 0.3f, 0.4f, 0.5f, RenderDefaults.GetTextColor(), 1f);
        DrawLine(0.6f, 0.3f, 0.6f, 0.5f, RenderDefaults.GetTextColor(), 1f);
        DrawLine(0.4f, 0.3f, 0.6f, 0.45f, RenderDefaults.GetTextColor(), 1f);
        DrawLine(0.6f, 0.3f, 0.4f, 0.45f, RenderDefaults.GetTextColor(), 1f);
        DrawRectangle(0.25f, 0.65f, 0.5f, 0.1f, RenderDefaults.GetTextColor(), false, 1f);
        DrawLine(0.25f, 0.6f, 0.25f, 0.7f, SKColors.Gray, 1f);
        DrawLine(0.75f, 0.6f, 0.75f, 0.7f, SKColors.Gray, 1f);
        DrawRectangle(0.35f, 0.15f, 0.3f, 0.15f, SKColors.Gray, false, 1f);
        DrawRectangle(0.25f, 0.25f, 0.5f, 0.05f, SKColors.Gray, false, 1f);
        DrawRectangle(0.2f, 0.7f, 0.6f, 0.25f, SKColors.Gray, false, 1f);
        DrawRectangle(0.3f, 0.7f, 0.4f, 0.2f, SKColors.LightGray, false, 1f);
        DrawLine(0.5f, 0.9f, 0.66f, 0.7f, SKColors.LightGreen, 0.5f);
        DrawLine(0.5f, 0.9f, 0.6f, 0.7f, SKColors.LimeGreen, 0.5f);
        DrawDot(new SKPoint(0.5f, 0.9f), 0.1f, SKColors.Gray, false);
    }
}

internal sealed class TileShape : BitmapTexture
{
    public SKColor Color;

    /// <summary>
    /// The four corners are set only by Draw, after the texture check. They lie half the drawn
    /// width and height from the origin.
    /// </summary>
    private Vector2 bottomLeft;

    private Vector2 bottomRight;

    private Vector2 topRight;

    private Vector2 topLeft;

    private uint tag;

    private bool selected;

    private bool visible = true;

    /// <summary>
    /// The default of -1 is always replaced by the constructor's level argument.
    /// </summary>
    public int Level = -1;

    public TileShape(int width, int height, byte[] data, int level, SKColor color)
    {
        SetUseMipmaps(false);
        SetWidth(width);
        SetHeight(height);
        Level = level;
        Color = color;
        // Each tile gets a new tag from NextId(1); HasTag compares against it, and vis receives it
        // when tools are shown.
        SetTag(Workspace.NextId(1));
        Upload(data, width, height);
    }

    public uint GetTag()
    {
        return tag;
    }

    public void SetTag(uint value)
    {
        tag = value;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void Select()
    {
        selected = true;
    }

    public void Deselect()
    {
        selected = false;
    }

    public bool HasTag(uint value)
    {
        return GetTag().Equals(value);
    }

    public void UpdateData(byte[] data, int level, SKColor color)
    {
        // A textureId of -1 makes this return early: nothing is uploaded and Level and Color keep
        // their old values.
        if (textureId == -1)
        {
            return;
        }

        Level = level;
        Color = color;
        Upload(data, Width(), Height());
    }

    public void Draw(float z, bool flipX, bool flipY, float width, float height, bool repeat)
    {
        if (textureId == -1)
        {
            return;
        }

        // flipY is inverted before use, so a caller passing false gets a negative height (sign
        // -1), and true gives a positive one.
        flipY = !flipY;
        float num2 = width;
        float num3 = height;
        float num4 = (float)((!flipY) ? 1 : (-1));
        float num5 = (float)((!flipX) ? 1 : (-1));
        // With culling off, a quad mirrored by a negative width or height, which reverses its
        // winding, is still drawn. Culling is turned back on after Unbind.
        AppHost.GetClock().Disable(Capability.CullFace);
        Bind(repeat);
        Vector33 position = new Vector33(0f, 0f, z);
        if (Workspace.isShowingTools)
        {
            TexturedQuad.DrawSharedWithFonts(position, num5 * num2, num4 * num3, Vector33.UnitZ, GetTag());
        }
        else
        {
            TexturedQuad.DrawShared(position, num5 * num2, num4 * num3, Vector33.UnitZ);
        }

        Unbind();
        AppHost.GetClock().Enable(Capability.CullFace);
        // The corners use the unsigned size, so flipping does not move them.
        bottomLeft = new Vector2((0f - num2) / 2f, (0f - num3) / 2f);
        bottomRight = new Vector2(num2 / 2f, (0f - num3) / 2f);
        topRight = new Vector2(num2 / 2f, num3 / 2f);
        topLeft = new Vector2((0f - num2) / 2f, num3 / 2f);
        if (!Workspace.isShowingTools)
        {
            if (Workspace.DefaultDisplayKind == GumballMode.LayerView || Workspace.DefaultDisplayKind == GumballMode.SliceView)
            {
                // Example: machine SizeX 100 at zoom 1 gives 150. A 200-unit quad over 100 pixels
                // has pixelSize 2, so num7 = 75, below 250, and step becomes 1. Over 1000 pixels,
                // pixelSize is 0.2, num7 = 750, and no grid is drawn. step is only ever 0 or 1.
                float num6 = Workspace.GetMachine().SizeX * 1.5f * Workspace.zoomFactor;
                float pixelSize = num2 / (float)Width();
                float num7 = num6 / pixelSize;
                int step = 0;
                if ((double)num7 < 250.0)
                {
                    step = 1;
                }

                if (step > 0)
                {
                    // Multisampling is off while the gray grid lines draw, and the lines sit 0.001
                    // from the quad in z.
                    AppHost.GetClock().Disable(Capability.Multisample);
                    int j = 0;
                    // j runs from 0 to Width() - 1, so each pixel gets a line on its left edge and
                    // no line is drawn at the right border. The row loop below does the same for
                    // the top border.
                    while (j < Width())
                    {
                        LineBatch.DrawLine(new Vector33(bottomLeft.X + (float)j * pixelSize, bottomLeft.Y, z + 0.001f), new Vector33(bottomLeft.X + (float)j * pixelSize, topLeft.Y, z + 0.001f), DrawingHelpers.ToNormalizedVector4(new SKColor((byte)100, (byte)100, (byte)100)), 1f);
                        j += step;
                    }

                    int k = 0;
                    while (k < Height())
                    {
                        LineBatch.DrawLine(new Vector33(bottomLeft.X, bottomLeft.Y + (float)k * pixelSize, z + 0.001f), new Vector33(bottomRight.X, bottomLeft.Y + (float)k * pixelSize, z + 0.001f), DrawingHelpers.ToNormalizedVector4(new SKColor((byte)100, (byte)100, (byte)100)), 1f);
                        k += step;
                    }

                    AppHost.GetClock().Enable(Capability.Multisample);
                }
            }

            if (selected)
            {
                // The selection outline (width 5) is drawn only when tools are not shown.
                LineBatch.DrawRectangle(new Vector2(num2, num3), Vector33.Empty2, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().SelectionColor), 5f);
            }
        }
    }

    public SliceInfo ComputeStats(byte[] pixels, float widthMm, float heightMm)
    {
        SliceInfo info = new SliceInfo();
        info.LayerNr = Level;
        info.PixelWidth = Width();
        info.PixelHeight = Height();
        info.WidthMm = widthMm;
        info.HeightMm = heightMm;
        HashSet<byte> hashSet = new HashSet<byte>();
        // Each distinct byte value is collected once; a zero byte counts as black and any other
        // value as a build pixel.
        foreach (byte item in pixels)
        {
            if (!hashSet.Contains(item))
            {
                hashSet.Add(item);
            }

            if (item == 0)
            {
                info.BlackPixels++;
            }
            else
            {
                info.BuildPixels++;
            }
        }

        // Pixels are taken as square and heightMm does not enter the area. Example: 120 mm over
        // 1200 pixels is 0.1 mm per pixel, so 5000 build pixels give 50 mm². A PixelWidth of 0
        // gives infinity or NaN.
        float num = info.WidthMm / (float)info.PixelWidth;
        info.SurfaceMm2 = num * num * (float)info.BuildPixels;
        // The distinct values are sorted ascending before they are joined.
        info.UniquePixels = string.Join(StringTable.GetString(-1394830034), from el in hashSet.ToArray()
                                                                          orderby el
                                                                          select el);
        return info;
    }
}
