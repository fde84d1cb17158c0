/*
 * Shows a labelled progress bar as a rounded panel near the bottom of the host view.
 * CreateBarBitmap paints the panel into a bitmap and RefreshBar wraps it in a texture, so any
 * change to label, value, size or fill colour shows only after RefreshBar runs. UpdateLayout sizes
 * and centres the panel from the host's view size. Draw paints only while ShowLabel is set,
 * stacking the panel above the host's items and hint. Hovering shifts the fill colour and switches
 * the cursor, while wheel, click and key input are never consumed.
 */
using System;
using SkiaSharp;
#nullable disable
[FlagAttribute2(0)]
[FlagAttribute(1)]
public sealed class ProgressBarWidget : ToolbarItemBase
{
  private BitmapTexture barTexture;
  private EventHandler selected;
  public string Label;
  public int Value;
  private int maximum;
  public bool ShowLabel;

  public ProgressBarWidget(
    EventHandler onSelected,
    CanvasController grid,
    SKColor screenColor,
    SKColor textColor)
  {
    this.Host = grid;
    this.FillColor = screenColor;
    this.TextColor = textColor;
    this.selected = onSelected;
    this.ShowLabel = false;
    // Layout must run before RefreshBar, because CreateBarBitmap sizes its bitmap from Width and
    // Height.
    this.UpdateLayout();
    this.RefreshBar();
  }

  public void UpdateLayout()
  {
    // Without a host the previous geometry is kept.
    if (this.Host == null)
      return;
    // Width is a third of the view but at least 400. An 1800-wide view gives 600, and a 900-wide
    // view gives 400 with Left = (900 - 400) / 2 = 250.
    this.Width = Math.Max(this.Host.GetViewWidth() / 3, 400);
    this.Height = 40f;
    this.Left = (this.Host.GetViewWidth() - this.Width) / 2f;
    this.Top = (float) Math.Round((double) (this.Host.GetViewHeight() - 10 - this.Height), 0);
  }

  public void RefreshBar()
  {
    SKBitmap button = this.CreateBarBitmap();
    // The new bitmap is built first, and only then is the old texture disposed and replaced.
    if (this.barTexture != null)
      this.barTexture.Dispose();
    this.barTexture = new BitmapTexture(button);
  }

  public void SetProgress(string label, int value, int maximum)
  {
    this.Label = label;
    this.Value = value;
    this.maximum = maximum;
    this.RefreshBar();
  }

  public override void Draw()
  {
    if (!this.ShowLabel)
      return;
    int margin = 10;
    // Top is recomputed on every draw. It rises by 29 (24 + 10/2) per stacked button (GetItemCount), and by
    // another 29 while a hint shows.
    this.Top = (float) Math.Round((double) (this.Host.GetViewHeight() - margin - this.Height), 0);
    this.Top -= this.Host.GetItemCount() * (24 + margin / 2);
    if (this.Host.Hint != null)
      this.Top -= 24 + margin / 2;
    this.DrawPanel(this.Left, this.Top, this.Width, this.Height, this.Depth + 0.9f, this.TextColor, this.barTexture);
  }

  public SKBitmap CreateBarBitmap()
  {
    SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(this.Width, this.Height);
    SKColor textColor = this.TextColor;
    using (SKCanvas canvas = new SKCanvas(bitmap))
    {
      int radius = 6;
      using (SKPaint background = new SKPaint())
      {
        background.Color = this.FillColor;
        background.Style = SKPaintStyle.Fill;
        background.IsAntialias = true;
        canvas.DrawRoundRect(0f, 0f, bitmap.Width, bitmap.Height, radius, radius, background);
      }
      if (this.Label != null)
      {
        using (SKPaint text = new SKPaint(RenderDefaults.GetLabelFont()))
        {
          text.Color = textColor;
          text.TextAlign = SKTextAlign.Left;
          SKRect bounds = default(SKRect);
          text.MeasureText(this.Label, ref bounds);
          // Subtracting the measured MidY centres the glyphs vertically on radius + half the font
          // size, then shifts them down by 3.
          canvas.DrawText(this.Label, radius, radius + RenderDefaults.GetLabelFont().Size / 2f - bounds.MidY + 3f, text);
        }
      }
      int inset = 6;
      int corner = 2;
      int barHeight = 16;
      int barWidth = bitmap.Width - 2 * inset;
      using (SKPaint track = new SKPaint())
      {
        track.Color = DrawingHelpers.OffsetColor(this.FillColor, 40);
        track.Style = SKPaintStyle.Fill;
        track.IsAntialias = true;
        // The track sits below a 20-pixel label strip: y = 6 + 20 + (20 - 16) / 2 = 28, and its
        // height is 16 - 2 * 6 = 4.
        canvas.DrawRoundRect(inset, inset + 20 + (20 - barHeight) / 2, barWidth, barHeight - 2 * inset, corner, corner, track);
      }
      // Fill is barWidth * Value / maximum, clamped to 1..barWidth. For a width of 400, barWidth
      // is 388, so Value 50 of 200 fills 97 pixels.
      int filled = MathHelper.Clamp((int) ((float) barWidth * (float) this.Value / this.maximum), 1, barWidth);
      using (SKPaint bar = new SKPaint())
      {
        bar.Color = SKColors.White;
        bar.Style = SKPaintStyle.Fill;
        bar.IsAntialias = true;
        canvas.DrawRoundRect(inset, inset + 20 + (20 - barHeight) / 2, filled, barHeight - 2 * inset, corner, corner, bar);
      }
    }
    return bitmap;
  }

  public override void ReleaseResources()
  {
    if (this.barTexture == null)
      return;
    this.barTexture.Dispose();
  }

  public override bool HitTest(int a, int b)
  {
    // The test is inclusive on all four edges.
    if ((float) a <= this.Left + this.Width && a >= this.Left)
      return b <= this.Top + this.Height && b >= this.Top;
    return false;
  }

  public override bool UpdateHover(int a, int b)
  {
    bool b1 = false;
    bool flag = this.HitTest(a, b);
    // Work happens only when the hover state flips, so moving within the panel does not rebuild
    // the bitmap.
    if (this.IsHovered != flag)
    {
      this.IsHovered = flag;
      b1 = true;
      // Entering shifts the fill by 15 and leaving shifts it by -15, and the bitmap is rebuilt so
      // the change is visible.
      this.FillColor = DrawingHelpers.OffsetColor(this.FillColor, this.IsHovered ? 15 : -15);
      this.RefreshBar();
      this.Host.SetInputMode(this.IsHovered ? InputMode.Hand : InputMode.Default);
    }
    // True tells the caller that the hover state changed.
    return b1;
  }

  public override bool HandleWheel(int a, int b, int c)
  {
    return false;
  }

  public override void SetPointer(int a, int b)
  {
    this.PointerX = a;
    this.PointerY = b;
  }

  public override bool HandleClick(int a, int b) => false;

  public override bool HandleKey(MiteZa.fservices.KeyService.FKey a)
  {
    return false;
  }

  public override void Relayout()
  {
    // The size is recomputed first so the rebuilt bitmap matches the new layout.
    this.UpdateLayout();
    this.RefreshBar();
  }
}
