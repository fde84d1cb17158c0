using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ClipperLib;

/// <summary>
/// Slicing step that removes intersections: the overlapping outlines of one model in a layer are
/// merged into one region (a union), supports apart from parts when SeperateSupports is set.
/// </summary>
internal sealed class DefaultLayerProcessor : PrintStepBase
{
    private const int Scale = 1000;

    public bool SeperateSupports { get; set; }

    public override void RunLayers(List<Contour> contours, int layer)
    {
        if (contours.Count < 2)
        {
            return;
        }
        Stopwatch stopwatch = StartTimer();
        foreach (IGrouping<(System.Guid, bool), Contour> group in contours.GroupBy(c => (c.Id, SeperateSupports && c.IsHole)).ToList())
        {
            Contour first = group.First();
            // A merge of parts and supports counts as part.
            bool support = group.All(c => c.IsHole);
            List<List<IntPoint>> solution = Geometry2.UnionPaths(group.Select(c => Geometry2.ToIntPath(c.Points, Scale)).ToList());
            foreach (Contour contour in group)
            {
                contours.Remove(contour);
            }
            foreach (List<IntPoint> path in solution)
            {
                contours.Add(new Contour(Geometry2.FromIntPath(path, Scale), first.Height, first.Layer, false, first.Category, support, first.Id));
            }
        }
        StopTimer(stopwatch);
    }
}
