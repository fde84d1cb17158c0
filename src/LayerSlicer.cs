using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// One slice of a vector (SLA) G-code job: its contours grouped into islands (Layer), each with
/// its holes, perimeters, skin where nothing lies below or above, and hatches. The job calls
/// GroupIntoLayers and SetAllFlags on every slice first, then the skin steps, which read the
/// neighbouring slices, then RefreshAll and WriteNearestPaths.
/// </summary>
internal sealed class LayerSlicer
{
    private List<List<Point2D>> contours;

    private List<Layer> layers = new List<Layer>();

    private float zHeight;

    private float layerThickness;

    private int perimeterCount;

    private float spotSize;

    private int index;

    public LayerSlicer(List<List<Point2D>> contours, float zHeight, float layerThickness, int perimeterCount, float spotSize, int index)
    {
        this.contours = contours;
        this.zHeight = zHeight;
        this.layerThickness = layerThickness;
        this.perimeterCount = perimeterCount;
        this.spotSize = spotSize;
        this.index = index;
    }

    public List<Layer> GetLayers()
    {
        return layers;
    }

    public float GetLayerThickness()
    {
        return layerThickness;
    }

    /// <summary>
    /// Every counter-clockwise contour starts an island; a clockwise contour is a hole of the
    /// smallest island whose outline holds its first point.
    /// </summary>
    public void GroupIntoLayers()
    {
        layers = contours.Where(c => c.Count > 2 && Geometry2.SignedArea(c) > 0d).OrderBy(c => Geometry2.SignedArea(c)).Select(c => new Layer(c, perimeterCount, spotSize, zHeight, index)).ToList();
        foreach (List<Point2D> hole in contours.Where(c => c.Count > 2 && Geometry2.SignedArea(c) < 0d))
        {
            layers.FirstOrDefault(l => Geometry2.ClassifyPointAgainstEdges(l.GetOutline(), hole[0]) != 'o')?.GetSubOutlines().Add(hole);
        }
    }

    public void SetAllFlags(bool isXY0)
    {
        foreach (Layer layer in layers)
        {
            layer.BuildPerimeters(isXY0);
        }
    }

    /// <summary>The first slice has nothing below it, so all of its inside is skin.</summary>
    public void AppendTrailingRegions()
    {
        AppendAllAsSkin();
    }

    /// <summary>The last slice has nothing above it, so all of its inside is skin.</summary>
    public void AppendLeadingRegions()
    {
        AppendAllAsSkin();
    }

    private void AppendAllAsSkin()
    {
        foreach (Layer layer in layers)
        {
            layer.GetSkin().AddRange(layer.GetPerimeterLoops()[layer.GetPerimeterLoops().Length - 1]);
        }
    }

    public void ShiftAll(LayerSlicer above, LayerSlicer below)
    {
        foreach (Layer layer in layers)
        {
            layer.BuildSkinRegions(below, above);
        }
    }

    public void RefreshAll()
    {
        foreach (Layer layer in layers)
        {
            layer.BuildFillAreas();
            layer.BuildInfillHatches();
            layer.BuildSkinHatches();
        }
    }

    /// <summary>
    /// Orders the islands so that each one starts nearest to where the one before began, from the
    /// origin.
    /// </summary>
    public void SelectLayer(int count)
    {
        List<Layer> ordered = new List<Layer>();
        Point2D position = Point2D.Origin;
        while (layers.Count > 0)
        {
            Layer next = layers.OrderBy(l => (l.GetStartPoint() - position).Length()).First();
            layers.Remove(next);
            ordered.Add(next);
            position = next.GetStartPoint();
        }
        layers = ordered;
    }

    public void WriteNearestPaths(StreamWriter writer)
    {
        foreach (Layer layer in layers)
        {
            layer.WriteGCode(writer);
        }
    }
}
