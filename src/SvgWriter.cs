using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MiteZa.fui.io2;

/// <summary>
/// Writes sliced layers as SVG: one "g" group a layer, with its height in the "z" attribute and
/// each contour as a polygon (or as a closed path), coordinates in millimetres as sliced. All
/// layers go into one file, or each layer into its own file named after the path and the layer
/// number. Without given layers the plate is sliced with the SVG export settings first.
/// </summary>
internal sealed class SvgWriter : ProjectFileBase
{
    private List<LayerItem> layers;

    private FExportSvgSettings settings;

    private bool joinLayers;

    private bool asPaths;

    private bool sizeInPixels;

    public SvgWriter(StatusCallback status, LogMessageHandler log, string path, FExportSvgSettings settings, bool selectedOnly) : base(status, log, path, selectedOnly)
    {
        this.settings = settings;
        joinLayers = settings.JoinAllSVGLayersInOneFile;
        asPaths = !settings.LayerAsSvgPolygons;
        sizeInPixels = !settings.SizeInMm;
        Stls = GetFilteredStls(selectedOnly);
        LinkedCopies = GetFilteredLinkedCopies(selectedOnly);
    }

    public SvgWriter(StatusCallback status, LogMessageHandler log, string path, List<LayerItem> layers, bool joinLayers, bool asPaths, bool sizeInPixels, bool selectedOnly, FExportSvgSettings settings) : base(status, log, path, selectedOnly)
    {
        this.layers = layers;
        this.settings = settings;
        this.joinLayers = joinLayers;
        this.asPaths = asPaths;
        this.sizeInPixels = sizeInPixels;
    }

    protected override void Run()
    {
        StartTiming();
        if (layers == null)
        {
            LayoutEngine layout = new LayoutEngine(StepLayout.CreateSlices(StepLayout.GetMaxHeight(Stls), settings.LayerThickness), true);
            if (settings.HorizontalSizeCompensation != 0)
            {
                layout.AddHandler(new XyOffsetCalculator(settings.HorizontalSizeCompensation));
            }
            layout.ClearOnStart = true;
            foreach (var stl in Stls)
            {
                layout.AddItems(stl);
            }
            foreach (var link in LinkedCopies)
            {
                layout.AddLinkedCopy(link);
            }
            layout.Run(settings.ReduceCurves ? settings.ReduceCurvesAllowedError : 0f);
            layers = layout.Results;
        }
        if (joinLayers)
        {
            File.WriteAllText(GetFilePath(), BuildDocument(layers));
        }
        else
        {
            string folder = Path.GetDirectoryName(GetFilePath());
            string name = Path.GetFileNameWithoutExtension(GetFilePath());
            foreach (LayerItem layer in layers)
            {
                File.WriteAllText(Path.Combine(folder, name + layer.GetIndex().ToString("0000") + ".svg"), BuildDocument(new List<LayerItem> { layer }));
            }
        }
        StopTiming();
        Finished?.Invoke(false, null);
    }

    private string BuildDocument(List<LayerItem> items)
    {
        List<Point2D> all = items.SelectMany(item => item.GetLayers()).SelectMany(contour => contour.Points).ToList();
        double minX = all.Count > 0 ? all.Min(p => p.X) : 0;
        double minY = all.Count > 0 ? all.Min(p => p.Y) : 0;
        double width = all.Count > 0 ? all.Max(p => p.X) - minX : 0;
        double height = all.Count > 0 ? all.Max(p => p.Y) - minY : 0;
        string unit = sizeInPixels ? "px" : "mm";
        StringBuilder svg = new StringBuilder();
        svg.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
        svg.AppendLine(string.Format(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}{4}\" height=\"{1}{4}\" viewBox=\"{2} {3} {0} {1}\">", width, height, minX, minY, unit));
        foreach (LayerItem item in items)
        {
            svg.AppendLine(string.Format(CultureInfo.InvariantCulture, "<g id=\"layer{0}\" z=\"{1}\">", item.GetIndex(), item.GetOrigin()));
            foreach (Contour contour in item.GetLayers())
            {
                string points = string.Join(" ", contour.Points.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.X, p.Y)));
                svg.AppendLine(asPaths ? "<path d=\"M " + points + " Z\"/>" : "<polygon points=\"" + points + "\"/>");
            }
            svg.AppendLine("</g>");
        }
        svg.AppendLine("</svg>");
        return svg.ToString();
    }
}
