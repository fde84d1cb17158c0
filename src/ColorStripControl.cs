/*
 * Separator control that paints one horizontal line of a settable color through its vertical
 * middle, owning the pen it draws with.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Simple horizontal separator control
/// </summary>
public sealed class
    ColorStripControl : Control
{
    private Color lineColor;
    private Pen linePen;
    public ColorStripControl()
    {
        // Setting the color here also creates the pen, so OnPaint has one from the first paint on.
        SetLineColor(Color.LightGray);
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }

    public Color GetLineColor() { return lineColor; }

    public void SetLineColor(Color color)
    {
        lineColor = color;
        linePen = new Pen(lineColor, 1)
        {
            Alignment = PenAlignment.Inset
        };
        // Refresh repaints at once so the new color shows without waiting for another
        // invalidation.
        Refresh();
    }

    protected override void Dispose(bool disposing)
    {
        // The pen is nulled after disposal, so a second Dispose call skips it.
        if (disposing && linePen != null)
        {
            linePen.Dispose();
            linePen = null;
        }

        base.Dispose(disposing);
    }

    protected override void OnPaint(PaintEventArgs args)
    {
        // Height / 2 is integer division, so for a control 7 pixels tall the line sits at y = 3.
        args.Graphics.DrawLine(
            linePen,
            0,
            Height / 2,
            Width,
            Height / 2);
        base.OnPaint(args);
    }
}
