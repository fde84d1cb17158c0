/*
 * Implements a toolbar entry that renders its background, icon, trailing bitmap and centred
 * tooltip text into a bitmap, wraps it in a texture and draws it as a panel. Its place comes from
 * its index among the host's items, so buttons stack upward from the bottom of the view. A click
 * on the right-hand square removes the button; any other click removes it if ClosesOnClick is set
 * and then runs the click action.
 */
using SkiaSharp;
using System;

public sealed class ToolbarButton : ToolbarItemBase
{
    private BitmapTexture myArtifact;
    private bool myEnable;
    private string myTooltip;
    private EventHandler myClickEventAction;
    private readonly SKBitmap myIconBitmap;
    public int Position;
    public bool ClosesOnClick;
    public ToolbarButton(string tooltip, SKBitmap iconBitmap, EventHandler actionClick, CanvasController ogl, SKColor backgroundColor, SKColor contourColor, bool closesOnClick)
    {
        this.myTooltip = tooltip;
        this.Host = ogl;
        this.FillColor = backgroundColor;
        this.TextColor = contourColor;
        this.myIconBitmap = iconBitmap;
        this.myClickEventAction = actionClick;
        // The index is the host's item count at construction, so the first button gets 0 and sits
        // lowest.
        this.Position = ogl.GetItemCount();
        this.ClosesOnClick = closesOnClick;
        // Layout must come first because RenderLabel sizes the bitmap from Width and Height.
        UpdateLayout();
        RebuildImage();
    }

    public void UpdateLayout()
    {
        if (Host == null)
        {
            return;
        }
        int margin = 10;

        // Width leaves a 40-unit margin on each side of a view at least 160 wide; a 1000-wide view
        // gives Left 40 and Width 920.
        Width = Math.Max(160, Host.GetViewWidth()) - margin * 8;
        Height = 24;

        Left = margin * 4;
        // Each position lifts the button by Height plus 5 (integer margin / 2); a 600-high view
        // puts position 0 at Top 566 and position 1 at 537.
        Top = (float)Math.Round((Math.Max(10, Host.GetViewHeight()) - margin - Height - (float)Position * (Height + margin / 2)), 0);
    }


    public void RebuildImage()
    {
        SKBitmap image = RenderLabel();
        if (myArtifact != null) myArtifact.Dispose();
        myArtifact = new BitmapTexture(image);
    }

    public override void Draw()
    {
        DrawPanel(Left, Top, Width, Height, Depth + 0.9f, TextColor, myArtifact);
    }

    public SKBitmap RenderLabel()
    {
        SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(Width, Height);
        using SKCanvas canvas = new SKCanvas(bitmap);

        using (var goldenPaint = new SKPaint())
        {
            goldenPaint.Color = FillColor;
            goldenPaint.Style = SKPaintStyle.Fill;
            goldenPaint.IsAntialias = true;
            canvas.DrawRoundRect(1, 1, bitmap.Width - 2, bitmap.Height - 2, 6, 6, goldenPaint);
        }


        int margin = 4;
        if (myIconBitmap != null)
        {
            canvas.DrawBitmap(myIconBitmap, 2 * margin, margin);
        }
        canvas.DrawBitmap(BitmapCache.GetCachedBitmap123(), (int)Width - BitmapCache.GetCachedBitmap123().Width - 2 * margin, margin);

        SKColor fontColor = TextColor;

        using (SKPaint paintTextneg = new SKPaint(RenderDefaults.GetLabelFont()))
        {
            paintTextneg.Color = fontColor;
            paintTextneg.Style = SKPaintStyle.Fill;
            paintTextneg.TextAlign = SKTextAlign.Center;
            paintTextneg.SubpixelText = true;
            paintTextneg.IsAntialias = true;
            var bound = new SKRect();
            paintTextneg.MeasureText(myTooltip, ref bound);
            // Subtracting the text bounds' MidY centres glyphs vertically: bounds from -12 to 0
            // give MidY -6, so on a 24-high bitmap the baseline is 18 and the glyphs span 6 to 18.
            canvas.DrawText(myTooltip, Width / 2, Height / 2 - bound.MidY, paintTextneg);
        }
        return bitmap;
    }

    public override void ReleaseResources()
    {
        if (myArtifact != null)
        {
            myArtifact.Dispose();
        }
    }
    public override bool HitTest(int mouseX, int mouseY)
    {
        if ((mouseX >= this.Left && mouseX <= this.Left + this.Width) && (mouseY <= this.Top + this.Height && mouseY >= this.Top))
        {
            return true;
        }
        return false;
    }
    bool ValidateRightButton(int mouseX, int mouseY)
    {
        if (!HitTest(mouseX, mouseY))
        {
            return false;
        }
        // The right-hand square is as wide as the button is high; with Left 40, Width 920 and
        // Height 24 it covers x above 936.
        return mouseX > Left + Width - Height; //Right side
    }
    public override bool UpdateHover(int mouseX, int mouseY)
    {
        bool result = false;
        bool validateUpdate = HitTest(mouseX, mouseY);
        // Work happens only when hover flips: the fill is offset by +15 on entry and -15 on exit,
        // the image is rebuilt, and true reports the change.
        if (validateUpdate != IsHovered)
        {
            IsHovered = validateUpdate;
            result = true;
            FillColor = DrawingHelpers.OffsetColor(FillColor, IsHovered ? 15 : -15);
            RebuildImage();
            Host.SetInputMode(IsHovered ? InputMode.MouseOver : InputMode.MouseOut);
        }
        return result;
    }

    public override bool HandleWheel(int mouseX, int mouseY, int zDelta)
    {
        return false;
    }

    public override void SetPointer(int mouseClickX, int mouseClickY)
    {
        PointerX = mouseClickX;
        PointerY = mouseClickY;
    }
    public override bool HandleClick(int mouseClickX, int mouseClickY)
    {
        // Both the release point and the point last stored by SetPointer must lie on the button,
        // so a press that starts elsewhere is not a click.
        if (HitTest(mouseClickX, mouseClickY) && HitTest(PointerX, PointerY))
        {
            if (ValidateRightButton(mouseClickX, mouseClickY))
            {
                Host.RemoveWidget(this);
            }
            else
            {
                // The button is removed before the action runs, and the click counts as handled
                // either way.
                if (ClosesOnClick)
                {
                    Host.RemoveWidget(this);
                }
                myClickEventAction?.Invoke(this, new EventArgs());
            }

            return true;
        }
        return false;
    }

    public override bool HandleKey(MiteZa.fservices.KeyService.FKey key)
    {
        return false;
    }

    public override void Relayout()
    {
        UpdateLayout();
        RebuildImage();
    }
}
