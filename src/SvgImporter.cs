/*
 * Reads an SVG document as a stack of closed outlines and turns it into a scalar volume,
 * optionally meshed. Each top-level element matching one tag string is a layer whose numeric
 * attribute gives the Z value. Its children matching two other tag strings, one read from a single
 * coordinate attribute and one from an attribute split into several loops, become closed loops of
 * edges at that Z. Geometry2.IsCounterClockwise sorts the loops into two dictionaries keyed by Z,
 * which become the volume's lower and upper curves, while a running min and max give its bounds.
 * The volume goes into a ResinObject that is listed as imported, meshed into an STL model, or
 * both.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

[Command(".svg", SettingsCategory.Open, "\n   (Standard vector graphics). .Svg is a ascii file format to store coordinates. It might be handy to view what you are exporting. Some machine require Svg files. This can be either all layers in 1 file or one file per layer. You can import 1 file at a time.\n    ", 0)]
internal sealed class SvgImporter : ObjectImporter
{
    private ResinObject shape;

    private bool image;

    private float layerH;

    private bool keepShape;

    private bool simplify = true;

    /// <summary>
    /// Both defaults are replaced, since the constructor assigns every option field.
    /// </summary>
    private int simplifyLevel = 80;

    public SvgImporter(CompletionCallback callback, LogMessageHandler log, string str, bool buildMesh, float layerHeight, bool keepSource, bool simplifyMesh, int simplifyTarget)
        : base(callback, log, str)
    {
        // The shape is created up front from FileName, so it exists whether or not a mesh is built
        // later.
        SetShape(new ResinObject(FileName));
        image = buildMesh;
        layerH = layerHeight;
        keepShape = keepSource;
        simplify = simplifyMesh;
        simplifyLevel = simplifyTarget;
        shouldCheckScale = false;
        autoPlace = false;
    }

    private ResinObject GetShape() { return shape; }
    private void SetShape(ResinObject a) { shape = a; }

    protected override void Run()
    {
        ImportSvg(FilePath);
    }

    private void ImportSvg(string fn)
    {
        XElement root = XDocument.Load(fn).Root;
        // Bounds start inverted at the float extremes; a document with no parsed points leaves
        // them that way in the bounding box.
        Vector33 min = new Vector33(float.MaxValue);
        Vector33 max = new Vector33(float.MinValue);
        Dictionary<float, List<List<Edge2>>> svgresult = new Dictionary<float, List<List<Edge2>>>();
        Dictionary<float, List<List<Edge2>>> svgresult2 = new Dictionary<float, List<List<Edge2>>>();
        // Counts every edge of every loop and is passed to the ScalarVolume constructor.
        int svgChild = 0;
        foreach (XElement layer in root.Elements())
        {
            if (!layer.Name.LocalName.Equals(StringTable.GetString(-1394770368)))
            {
                continue;
            }
            List<List<Edge2>> _tempSvg = new List<List<Edge2>>();
            List<List<Edge2>> _tempSvg2 = new List<List<Edge2>>();
            // Stays 0 when the attribute is absent, and float.TryParse also sets it to 0 when the
            // text does not parse.
            float layerValue = 0f;
            foreach (XAttribute attribute in layer.Attributes())
            {
                if (attribute.Name.LocalName.Equals(StringTable.GetString(-1394772585)))
                {
                    float.TryParse(attribute.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out layerValue);
                }
            }
            foreach (XElement child in layer.Elements())
            {
                if (child.Name.LocalName.Equals(StringTable.GetString(-1394770369)))
                {
                    List<Edge2> coll = new List<Edge2>();
                    XAttribute pointsAttribute = child.Attribute(StringTable.GetString(-1394770399));
                    if (pointsAttribute != null)
                    {
                        // Each entry must read x,y: a missing part after the comma throws
                        // IndexOutOfRangeException and a bad number throws FormatException, ending
                        // the import.
                        string[] data = pointsAttribute.Value.Split(new string[] { StringTable.GetString(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
                        for (int p = 0; p < data.Length; p++)
                        {
                            int next = p + 1;
                            // The last point wraps to the first, so n points give n edges and a
                            // closed loop: A, B, C yield A to B, B to C and C to A. A single point
                            // yields one edge from itself to itself.
                            if (next == data.Length)
                            {
                                next = 0;
                            }
                            float x1 = float.Parse(data[p].Split(',')[0], CultureInfo.InvariantCulture);
                            float y1 = float.Parse(data[p].Split(',')[1], CultureInfo.InvariantCulture);
                            float x2 = float.Parse(data[next].Split(',')[0], CultureInfo.InvariantCulture);
                            float y2 = float.Parse(data[next].Split(',')[1], CultureInfo.InvariantCulture);
                            Vector33 start = new Vector33(x1, y1, layerValue);
                            Vector33 end = new Vector33(x2, y2, layerValue);
                            // Both ends feed the bounds, which include Z, so the box spans the
                            // lowest to the highest layer value.
                            max = Vector33.Max(end, max);
                            min = Vector33.Min(end, min);
                            max = Vector33.Max(start, max);
                            min = Vector33.Min(start, min);
                            Edge2 edge = new Edge2(start, end);
                            svgChild++;
                            coll.Add(edge);
                        }
                    }
                    // An element without the coordinate attribute still reaches this test with an
                    // empty loop and is stored like any other.
                    if (Geometry2.IsCounterClockwise(coll))
                    {
                        _tempSvg.Add(coll);
                    }
                    else
                    {
                        // Loops the test rejects go into the second set as new Edge2 objects with
                        // the same endpoints.
                        List<Edge2> item = new List<Edge2>();
                        foreach (Edge2 _seg in coll)
                        {
                            item.Add(new Edge2(_seg.first, _seg.second));
                        }
                        _tempSvg2.Add(item);
                    }
                }
                else if (child.Name.LocalName.Equals(StringTable.GetString(-1394798753)))
                {
                    XAttribute path = child.Attribute(StringTable.GetString(-1394770412));
                    if (path == null)
                    {
                        continue;
                    }
                    // One attribute can hold several loops; each piece between separators has two
                    // substrings removed, is split into x,y entries and is closed and sorted the
                    // same way as above.
                    foreach (string datum in path.Value.Split(new string[] { StringTable.GetString(-1394797898) }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        List<Edge2> coll = new List<Edge2>();
                        string[] parse = datum.Replace(StringTable.GetString(-1394770199), string.Empty).Replace(StringTable.GetString(-1394809339), string.Empty).Split(new string[] { StringTable.GetString(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < parse.Length; n++)
                        {
                            int k = n + 1;
                            if (k == parse.Length)
                            {
                                k = 0;
                            }
                            float x1 = float.Parse(parse[n].Split(',')[0], CultureInfo.InvariantCulture);
                            float y1 = float.Parse(parse[n].Split(',')[1], CultureInfo.InvariantCulture);
                            float x2 = float.Parse(parse[k].Split(',')[0], CultureInfo.InvariantCulture);
                            float y2 = float.Parse(parse[k].Split(',')[1], CultureInfo.InvariantCulture);
                            Vector33 start = new Vector33(x1, y1, layerValue);
                            Vector33 end = new Vector33(x2, y2, layerValue);
                            max = Vector33.Max(end, max);
                            min = Vector33.Min(end, min);
                            max = Vector33.Max(start, max);
                            min = Vector33.Min(start, min);
                            Edge2 edge = new Edge2(start, end);
                            svgChild++;
                            coll.Add(edge);
                        }
                        if (Geometry2.IsCounterClockwise(coll))
                        {
                            _tempSvg.Add(coll);
                        }
                        else
                        {
                            List<Edge2> item = new List<Edge2>();
                            foreach (Edge2 _seg in coll)
                            {
                                item.Add(new Edge2(_seg.first, _seg.second));
                            }
                            _tempSvg2.Add(item);
                        }
                    }
                }
            }
            // Layer values are dictionary keys. A layer with the value of an earlier one, including
            // two that both fall back to 0, adds its loops to that layer's.
            if (svgresult.ContainsKey(layerValue))
            {
                svgresult[layerValue].AddRange(_tempSvg);
                svgresult2[layerValue].AddRange(_tempSvg2);
            }
            else
            {
                svgresult.Add(layerValue, _tempSvg);
                svgresult2.Add(layerValue, _tempSvg2);
            }
        }
        // Loops from the first set become the lower curves and the rest the upper curves, both
        // keyed by layer value.
        ScalarVolume volume = new ScalarVolume(svgChild);
        volume.SetLowerCurves(svgresult);
        volume.SetUpperCurves(svgresult2);
        volume.SetLocalBounds(new BoundingBox2(min, max));
        GetShape().GetMeshItems().Add(volume);
        if (image)
        {
            // The layer height given to the constructor sets the mesher's spacing argument; the
            // two boolean arguments are fixed.
            MarchingCubesMesher2 mesher = new MarchingCubesMesher2(volume, true, layerH, false);
            mesher.Build();
            Mesh2 mesh = mesher.ToMesh();
            if (simplify)
            {
                // Runs only when the caller asked for it, with the target given to the
                // constructor.
                mesh = Simplifier.Reduce(mesh, simplifyLevel, true);
            }
            // The model is named after the shape with a fixed suffix appended.
            StlModel model = new StlModel(GetShape().GetObjectName() + StringTable.GetString(-1394773396));
            model.GetMeshItems().Add(mesh);
            ImportedObjects.Add(model);
            // With meshing on, the source shape is also listed only when keepShape is set; without
            // meshing it is always listed, so keepShape has no effect there.
            if (keepShape)
            {
                ImportedObjects.Add(GetShape());
                return;
            }
        }
        else
        {
            ImportedObjects.Add(GetShape());
        }
    }
}
