/*
 * Draws a rounded, captioned panel on a canvas host and positions it relative to the host's view.
 * Each constructor stores the caption, host and colours, then calls Update. Update sets a first
 * size and position and then calls InitPaint, whose RenderText call renders the caption bitmap and
 * replaces Width and Left with a text-fitted, centred value. Panels built from a MessageKind stack
 * down from the top by their index in Host.Items. Panels with explicit colours are re-anchored
 * above the bottom edge on every Draw. Hover is tracked, but clicks, wheel and keys are never
 * consumed.
 */
using System;
using gg = SkiaSharp;
using MiteZa.fservices;

public sealed class ItemData : ToolbarItemBase
{
    #region Members
    private BitmapTexture _textBitmap;
    /// <summary>
    /// True only for the MessageKind constructor; it selects top-stacked placement in Update and
    /// skips the bottom re-anchoring in Draw.
    /// </summary>
    private bool _usebasecolor;
    public ItemGroup Owner;
    public string Caption;
    #endregion
    #region Methods

    public
        ItemData(
            string sText,
            CanvasController parentPolyline, gg.SKColor backcolour, gg.SKColor textcolour)
    {
        Caption = sText;
        Host = parentPolyline;
        FillColor = backcolour;
        TextColor = textcolour;
        _usebasecolor = false;

        Update();
    }

    public
        ItemData(
            string sText,
            CanvasController parentPolyline, MessageKind useBaseColour)
    {
        Caption = sText;
        Host = parentPolyline;
        FillColor = AppHost.GetTheme().ResolveColor(useBaseColour);

        TextColor = gg.SKColors.White;

        _usebasecolor = true;

        Update();
    }

    private void Update()
    {
        // Without a host no size, position or bitmap is computed, so _textBitmap stays null.
        if (Host == null)
        {
            return;
        }

        if (_usebasecolor == false)
        {

            // These Width and Left values are provisional: RenderText, reached through InitPaint,
            // overwrites both.
            Width =
                (float)Math.Round(Math.Max(Host.GetViewWidth() / 3f, 400f), 0);
            Height = (float)Math.Round(24d, 0);
            Left = (float)Math.Round(Width, 0);
            Top = (float)Math.Round(Host.GetViewHeight() - 50 - Height, 0);
        }
        else
        {
            Width =
                (float)Math.Round(Math.Max(Host.GetViewWidth() / 3f, 400f), 0);
            Height = (float)Math.Round(24d, 0);
            Left = (float)Math.Round(Width, 0);
            int index = Host.Items.IndexOf(this);
            // Rows are 30 pixels apart (24 tall plus a 6 gap): index 2 gives Top = 24 + 2 × 30 =
            // 84.
            Top = (float)Math.Round(24f + index * (Height + 6f), 0);
        }

        InitPaint();
    }

    private void InitPaint()
    {
        // The previous texture is disposed before rebuilding, so each Relayout releases the old
        // one before making a new one.
        _textBitmap?.Dispose();
        //create a bitmap to draw the text on
        var bitmap = RenderText();
        _textBitmap = new BitmapTexture(bitmap);
    }

    /// <summary>
    /// Draw Method
    /// </summary>
    public override
        void Draw()
    {
        if (_usebasecolor == false)
        {
            int topMargin = 10;
            // Recomputed every frame so the panel follows view resizes and item-count changes;
            // e.g. view height 800 and 3 items give 800 − 24 − 10 = 766, then 766 − 3 × 29 = 679
            // (topMargin / 2 is the integer 5).
            Top = (float)Math.Round(Host.GetViewHeight() - Height - topMargin, 0);
            int polyCount = Host.GetItemCount();
            Top -= polyCount * (24 + (topMargin / 2));
        }

        DrawPanel(Left, Top, Width, Height, Depth + 0.9f, TextColor, _textBitmap);
    }

    /// <summary>
    /// Create a bitmap from the text.
    /// </summary>
    /// <returns></returns>
    public
        gg.SKBitmap
        RenderText()
    {
        var colour = TextColor;
        //calculate the text width
        gg.SKRect textBounds = new gg.SKRect();
        using (gg.SKPaint paint = new gg.SKPaint(RenderDefaults.GetLabelFont()))
        {
            paint.Color = colour;
            paint.MeasureText(Caption, ref textBounds);

            // The measured text width is truncated, padded by 40 pixels and bumped to even: a
            // 101.7 measurement gives 141, then 142.
            int textWidth = (int)textBounds.Width + 40;
            if (textWidth % 2 != 0)
            {
                textWidth++;
            }

            Width = textWidth;
        }

        // Centres horizontally: a view 1000 wide and a Width of 142 give Left = 429.
        Left = (float)Math.Round((Host.GetViewWidth() - Width) / 2f, 0);

        gg.SKBitmap bmp = DrawingHelpers.CreateBlankBitmap(
            Width,
            Height);
        //now draw on this bimap a rounded rectangle in this colour

        using (gg.SKCanvas canvas = new gg.SKCanvas(bmp))
        {
            using (gg.SKPaint paint = new gg.SKPaint())
            {
                paint.Color = FillColor;
                paint.Style = gg.SKPaintStyle.Fill;
                paint.IsAntialias = true;
                canvas.DrawRoundRect(0, 0, bmp.Width, bmp.Height, 6, 6, paint);
            }

            //draw text
            using (gg.SKPaint paint = new gg.SKPaint(RenderDefaults.GetLabelFont()))
            {
                paint.Color = colour;
                paint.Style = gg.SKPaintStyle.Fill;
                paint.TextAlign = gg.SKTextAlign.Center;
                paint.SubpixelText = true;
                paint.IsAntialias = true;

                //center the text
                float r1 = Width / 2;
                float r2 = Height / 2;
                // TextAlign.Center makes r1 the horizontal centre; subtracting the bounds' MidY
                // shifts the baseline so the measured glyph box, not the baseline, sits at
                // mid-height.
                canvas.DrawText(Caption, r1, r2 - textBounds.MidY, paint);
            }
        }

        return bmp;
    }

    /// <summary>
    /// Textbitmap dispose
    /// </summary>
    public override
        void ReleaseResources()
    {
        if (_textBitmap != null)
        {
            _textBitmap.Dispose();
        }
    }

    /// <summary>
    /// check mouse for button click
    /// </summary>
    /// <param name="mx"></param>
    /// <param name="my"></param>
    /// <returns></returns>
    public override
        bool
        HitTest(
            int mx, int my)
    {
        float px = mx;
        // All four edges count as inside.
        return px <= Left + Width &&
               mx >= Left && my <= Top + Height && my >= Top;
    }

    /// <summary>
    /// button mouse over
    /// </summary>
    /// <param name="mx"></param>
    /// <param name="my"></param>
    /// <returns></returns>
    public override
                bool
                UpdateHover(
                    int mx, int my)
    {
        // Returns true only when the hover state flips, so a caller can redraw just on enter or
        // leave.
        bool hasChanged = false;
        bool inBounds = HitTest(mx, my);
        if (inBounds != IsHovered)
        {
            IsHovered = inBounds;
            hasChanged = true;
        }
        return hasChanged;
    }

    public override
        bool
        HandleWheel(
            int mx, int my,
            int button)
    {
        // Reports the wheel event as not handled.
        return false;
    }

    public override
        void
        SetPointer(
            int mx, int my)
    {
    }

    public override
        bool
        HandleClick(
            int mx, int my)
    {
        return false;
    }

    /// <summary>
    /// Detect keypress
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    public override
        bool
        HandleKey(
            MiteZa.fservices.KeyService.FKey keys)
    {
        return false;
    }

    public override
        void Relayout()
    {
        // Rebuilds size, position and caption bitmap from the current host view.
        Update();
    }

    #endregion
}
