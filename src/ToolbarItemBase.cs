/*
 * Defines the shared state and input contract for toolbar items (position, size, depth, colours,
 * hover and focus flags, stored pointer and host), plus drawing helpers that subclasses call.
 * DrawPanel draws a textured or flat unit quad sized to the item; DrawLine draws a batched line
 * with both ends at one depth.
 */
using System;
using SkiaSharp;

public abstract class ToolbarItemBase
{
    public float Left;
    public float Top;
    public float Height;
    public float Width;
    public float Depth;
    public SkiaSharp.SKColor FillColor;
    public SkiaSharp.SKColor TextColor;
    public bool IsHovered;
    public bool IsFocused;

    public int PointerX;
    public int PointerY;
    public float OriginX;
    public float OriginY;
    public CanvasController Host;
    public abstract void Draw();
    public abstract bool HitTest(int mouseX, int mouseY);
    public abstract bool UpdateHover(int mouseX, int mouseY);
    public abstract bool HandleWheel(int mouseX, int mouseY, int zDelta);
    public abstract void SetPointer(int mouseClickX, int mouseClickY);

    public abstract bool HandleClick(int mouseClickX, int mouseClickY);
    public abstract bool HandleKey(MiteZa.fservices.KeyService.FKey key);
    public abstract void Relayout();
    public abstract void ReleaseResources();
    protected void DrawPanel(float x, float y, float width, float height, float depth, SkiaSharp.SKColor fillColor, BitmapTexture texture)
    {
        // With a texture the fill colour is ignored, and the panel's corner is rounded to whole
        // units (Math.Round, halves to even), which the flat-colour path does not do.
        if (texture != null)
        {
            texture.Bind(true);
            x = (float)Math.Round(x, 0);
            y = (float)Math.Round(y, 0);
            // The quad is positioned by its centre, so x 10.4 and width 20 become corner 10 and
            // centre 20.
            AppHost.GetStorage().Primitives.UnitQuad.Draw(width, height, x + width / 2f, y + height / 2f, depth);
            texture.Unbind();
        }
        else
        {
            AppHost.GetStorage().Primitives.UnitQuad.Draw(width, height, x + width / 2f, y + height / 2f, depth, DrawingHelpers.ToNormalizedVector4(fillColor));
        }
    }
    protected void DrawLine(float x1, float y1, float x2, float y2, float depth, SkiaSharp.SKColor lineColor, float lineWidth)
    {
        LineBatch.DrawLine(new Vector33(x1, y1, depth), new Vector33(x2, y2, depth), DrawingHelpers.ToNormalizedVector4(lineColor), lineWidth);
    }
}
