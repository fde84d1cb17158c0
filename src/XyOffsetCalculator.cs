using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ClipperLib;
using SkiaSharp;

/// <summary>
/// Slicing step for XY compensation: grows (positive) or shrinks (negative) each model's outlines
/// in a layer by the compensation in mm; the bottom layers of a print profile take their own value.
/// </summary>
internal sealed class XyOffsetCalculator : PrintStepBase
{
    private const int Scale = 1000;

    private readonly float offset;

    private readonly float bottomOffset;

    private readonly int bottomLayers;

    public XyOffsetCalculator(float offset) : base(ResourceStrings.XYCompensation())
    {
        this.offset = offset;
        bottomOffset = offset;
    }

    public XyOffsetCalculator(MiteZa.fsettings.PrintProfile print, MiteZa.fsettings.Machine machine) : base(ResourceStrings.XYCompensation())
    {
        offset = print.XYCompensation;
        bottomOffset = print.XYCompensationBottom;
        bottomLayers = print.ExposureNrOfBottomLayers;
    }

    /// <summary>
    /// True when any layer is offset.
    /// </summary>
    public bool HasOffset()
    {
        return offset != 0f || (bottomLayers > 0 && bottomOffset != 0f);
    }

    public override void RunLayers(List<Contour> contours, int layer)
    {
        float distance = layer < bottomLayers ? bottomOffset : offset;
        if (distance == 0f || contours.Count == 0)
        {
            return;
        }
        Stopwatch stopwatch = StartTimer();
        // Each model (and its supports apart) is offset as one set, so its holes shrink while
        // its outlines grow.
        foreach (IGrouping<(System.Guid, bool), Contour> group in contours.GroupBy(c => (c.Id, c.IsHole)).ToList())
        {
            Contour first = group.First();
            List<List<IntPoint>> paths = group.Select(c => Geometry2.ToIntPath(c.Points, Scale)).ToList();
            List<List<IntPoint>> solution = Geometry2.OffsetPathsScaled(paths, distance, Scale);
            contours.RemoveAll(c => c.Id == first.Id && c.IsHole == first.IsHole);
            foreach (List<IntPoint> path in solution)
            {
                contours.Add(new Contour(Geometry2.FromIntPath(path, Scale), first.Height, first.Layer, false, first.Category, first.IsHole, first.Id));
            }
        }
        StopTimer(stopwatch);
    }

    /// <summary>
    /// Preview for the print profile: the outline as printed, and in red the outline without the
    /// compensation, drawn apart by the compensation in pixels of the given size (mm).
    /// </summary>
    public SKBitmap CreatePreviewImage(int width, int height, float pixelSize)
    {
        int pixels = pixelSize > 0f ? (int)System.Math.Round(offset / pixelSize) : 0;
        SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(width, height);
        using (SKCanvas canvas = new SKCanvas(bitmap))
        using (SKPaint paint = new SKPaint { IsAntialias = true })
        {
            canvas.Clear(SKColors.White);
            SKRect shape = new SKRect(10, 10, width - 10, height - 10);
            SKRect offsetShape = SKRect.Inflate(shape, pixels, pixels);
            paint.Color = RenderDefaults.GetFrameColor();
            paint.Style = SKPaintStyle.Fill;
            canvas.DrawRect(offsetShape, paint);
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = SKColors.Black;
            canvas.DrawRect(offsetShape, paint);
            if (pixels != 0)
            {
                paint.Color = SKColors.Red;
                canvas.DrawRect(shape, paint);
            }
        }
        return bitmap;
    }
}
