/*
 * Clips slice contours to the printer's platform or dead-zone rectangle when one of those two
 * clipping options is set. RunLayers picks the rectangle, widens it by SliceClippingExtraOffset
 * and times the work. ClipContours then edits the list in place: contours wholly outside are
 * dropped and those wholly inside are kept. Contours crossing the border are replaced by their
 * intersection pieces.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ClipperLib;

[Flag(1)]
[FlagAttribute2(0)]
internal sealed class SliceClipper : PrintStepBase
{
    public override void RunLayers(List<Contour> contours, int offset)
    {
        // Any other option leaves the contours untouched and starts no timer.
        if (Workspace.GetSettings().SliceClipping != MiteZa.fsettings.SliceClippingOption.ClipPartsOnDeadZoneBorder && Workspace.GetSettings().SliceClipping != MiteZa.fsettings.SliceClippingOption.ClipPartsOnPlatformBorder)
        {
            return;
        }
        Stopwatch stopwatch = StartTimer();
        BoundingBox2 bounds = Workspace.GetPrinter().GetPlatformBounds();
        if (Workspace.GetSettings().SliceClipping == MiteZa.fsettings.SliceClippingOption.ClipPartsOnDeadZoneBorder)
        {
            bounds = Workspace.GetPrinter().GetDeadZoneBounds();
        }
        float sliceClippingExtraOffset = Workspace.GetSettings().SliceClippingExtraOffset;
        bounds.Expand(sliceClippingExtraOffset, sliceClippingExtraOffset, 0f);
        ClipContours(contours, bounds);
        StopTimer(stopwatch);
    }

    private void ClipContours(List<Contour> contours, BoundingBox2 bounds)
    {
        List<Contour> removed = new List<Contour>();
        List<Contour> added = new List<Contour>();
        foreach (Contour contour in contours)
        {
            // A contour whose bounding box misses the rectangle on either axis is removed, and
            // nothing replaces it.
            if (contour.BoundsMax.X < bounds.GetMin().X || contour.BoundsMin.X > bounds.GetMax().X || contour.BoundsMax.Y < bounds.GetMin().Y || contour.BoundsMin.Y > bounds.GetMax().Y)
            {
                removed.Add(contour);
                continue;
            }
            // Only contours crossing the border reach the Clipper intersection.
            if (contour.BoundsMin.X >= bounds.GetMin().X && contour.BoundsMin.Y >= bounds.GetMin().Y && contour.BoundsMax.X <= bounds.GetMax().X && contour.BoundsMax.Y <= bounds.GetMax().Y)
            {
                continue;
            }
            List<List<IntPoint>> solution = new List<List<IntPoint>>();
            Clipper clipper = new Clipper(0);
            // Clipper works on integer points, so both paths pass through ToIntPath with scale
            // 1000 and come back through FromIntPath with the same factor.
            int scale = 1000;
            clipper.AddPath(Geometry2.ToIntPath(contour.Points, scale), PolyType.ptSubject, true);
            clipper.AddPath(Geometry2.ToIntPath(bounds.ToPolygon(), scale), PolyType.ptClip, true);
            clipper.Execute(ClipType.ctIntersection, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
            if (solution.Count <= 0)
            {
                // An empty intersection adds nothing and leaves the original contour in the list.
                continue;
            }
            for (int i = 0; i < solution.Count; i++)
            {
                Contour item = new Contour(Geometry2.FromIntPath(solution[i], scale), contour.Height, contour.Layer, false, contour.Category, contour.IsHole, contour.Id);
                // Pieces keep the original's height, layer, category, hole flag and id. A
                // clockwise piece cut from a counterclockwise original is reversed to match it.
                if (contour.IsCounterClockwise() && item.IsClockwise())
                {
                    item.Reverse();
                }
                added.Add(item);
            }
            removed.Add(contour);
        }
        // Changes are applied after the loop, since changing a List while foreach walks it throws.
        foreach (Contour contour in removed)
        {
            contours.Remove(contour);
        }
        foreach (Contour item in added)
        {
            contours.Add(item);
        }
    }
}
