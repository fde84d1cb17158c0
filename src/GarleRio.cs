/*
 * Turns a string into flat outlines and then into an extruded triangle mesh, places copies of such
 * text along a polyline, and includes a small scene that draws a gold triangle sign. Render
 * rasterizes the text, traces its outlines and holes, centres them and stores a simplified copy of
 * each outline. Split builds two caps and side walls from the simplified outlines. Translate,
 * Scale and Rotate move the outlines, the simplified outlines and the triangles together. Layout
 * reads the width that Render's bounds pass stores, then clones, rotates and moves prototypes to
 * evenly spaced points.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System;
using System.Drawing;
using SkiaSharp;

sealed class GoldTriangleSign : SceneBase {
    public GoldTriangleSign(int reso) : base(reso)
    {
    }

    /// <summary>
    /// All corners lie within 0..1: the apex is at x 0.5 and the base runs from x 0.05 to 0.95 at y
    /// 0.95.
    /// </summary>
    protected override void DrawScene() {
        DrawPolygon(new SKPoint[] { new SKPoint(0.5f, 0f), new SKPoint(0.95f, 0.95f), new SKPoint(0.05f, 0.95f) }, SKColors.Gold, true, "ABOVE");
        DrawLabel(SKColors.Black, "SLOPE DOWN", 0.45f, 0.3f, 1f, true);
    }
}

/// <summary>
/// Holds traced outlines in paths, their simplified copies in pathsOffset, and the built triangles
/// in shapes; min, max, width and height are bounds over paths.
/// </summary>
sealed class TextPath
{
    private string name;
    private string text;
    private float fontSize;
    private List<List<Vector2>> paths;
    private List<List<Vector2>> pathsOffset;
    private List<Triangle2> shapes;
    private Vector2 min;
    private Vector2 max;
    private float width;
    private float height;

    /// <summary>
    /// Starts with empty lists, so IsValid is false until Render fills paths; NW is used as the
    /// typeface family name and FONTSIZE as the extrusion depth in Split.
    /// </summary>
    public TextPath(string TEXT, string NW, float FONTSIZE)
    {
        setName(NW);
        setText(TEXT);
        setPaths(new List<List<Vector2>>());
        setPathsOffset(new List<List<Vector2>>());
        setFontSize(FONTSIZE);
        SetPieces(new List<Triangle2>());
    }

    private string getName()
    {
        return name;
    }

    private void setName(string name)
    {
        this.name = name;
    }
    private string getText()
    {
        return text;
    }

    private void setText(string text)
    {
        this.text = text;
    }
    private float getFontSize()
    {
        return fontSize;
    }

    private void setFontSize(float fontSize)
    {
        this.fontSize = fontSize;
    }
    private List<List<Vector2>> getPaths()
    {
        return paths;
    }

    private void setPaths(List<List<Vector2>> paths)
    {
        this.paths = paths;
    }
    private List<List<Vector2>> getPathsOffset()
    {
        return pathsOffset;
    }

    private void setPathsOffset(List<List<Vector2>> pathsOffset)
    {
        this.pathsOffset = pathsOffset;
    }
    public List<Triangle2> GetPieces()
    {
        return shapes;
    }

    public void SetPieces(List<Triangle2> shapes)
    {
        this.shapes = shapes;
    }
    public Vector2 GetMin()
    {
        return min;
    }

    public void SetMin(Vector2 min)
    {
        this.min = min;
    }
    public Vector2 GetMax()
    {
        return max;
    }

    public void SetMax(Vector2 max)
    {
        this.max = max;
    }
    private float getWidth()
    {
        return width;
    }

    private void setWidth(float width)
    {
        this.width = width;
    }
    private float getHeight()
    {
        return height;
    }

    private void setHeight(float height)
    {
        this.height = height;
    }
    /// <summary>
    /// An empty or null path set fails here; width and height come from calcMax, and a negative or
    /// infinite value also fails.
    /// </summary>
    public bool IsValid()
    {
        if (getPaths() == null)
        {
            return false;
        }

        if (getPaths().Count == 0)
        {
            return false;
        }

        if (getWidth() < 0 || Single.IsInfinity(getWidth()))
        {
            return false;
        }

        if (getHeight() < 0 || Single.IsInfinity(getHeight()))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The clone keeps the scalar fields and bounds, takes the lists ShiftEachForward returns, and
    /// gets its own pieces list filled with each triangle's Clone result.
    /// </summary>
    public TextPath Clone()
    {
        TextPath obj = (TextPath)this.MemberwiseClone();
        obj.setPaths(PolylineTools.ShiftEachForward(getPaths()));
        obj.setPathsOffset(PolylineTools.ShiftEachForward(getPathsOffset()));

        obj.SetPieces(new List<Triangle2>());
        foreach (Triangle2 shape in GetPieces())
        {
            obj.GetPieces().Add(shape.Clone());
        }

        return obj;
    }
    /// <summary>
    /// Rasterizes the text white on black into a 300x300 bitmap, traces it into outlines, shifts
    /// them around the origin, and appends a simplified copy of each one to the offset paths.
    /// </summary>
    public void Render()
    {
        using (SKBitmap image = new SKBitmap(300, 300, false))
        {
            using (SKCanvas canvas = new SKCanvas(image))
            {
                canvas.Clear(SKColors.Black);
                // The size 2 * 300 / 3 is integer arithmetic and evaluates to 200; the baseline
                // starts at (80, 220).
                using (SKPaint paint = new SKPaint(new SKFont(SKTypeface.FromFamilyName(getName(), SKFontStyle.Bold), 2 * 300 / 3)))
                {
                    paint.Color = SKColors.White;
                    paint.IsAntialias = false;
                    canvas.DrawText(getText(), new SKPoint(80, 220), paint);
                }
            }

            byte[] rgba = DrawingHelpers.GetPixelBytes(image, true);
            // Makes every byte strictly 0 or 255 for the contour tracer: 127 becomes 0 and 128
            // becomes 255.
            for (int index = 0; index < rgba.Length; index++)
            {
                if (rgba[index] >= 128)
                {
                    rgba[index] = 255;
                }
                else
                {
                    rgba[index] = 0;
                }
            }

            rgba = Contourer.FlipBuffer(rgba, 300, 300, 1);

            // Regions must be traced before FillGaps runs on the same instance, and only then are
            // they read back.
            Contourer o = new Contourer(300, 300, rgba);
            o.TraceRegions();
            o.FillGaps();

            foreach (Region shape in o.GetRegions())
            {
                // Each outer outline is followed by its holes, so paths mixes outlines and holes
                // in a single flat list.
                getPaths().Add(shape.GetOutline());
                foreach (Hole hole in shape.GetHoles())
                {
                    getPaths().Add(hole.GetPoints());
                }
            }

            // Bounds are needed here so the horizontal midpoint can be taken from the traced
            // pixels.
            calcMax();

            // Centres x on the midpoint and lifts y by 75; with min X 80 and max X 220, p is 150
            // and x then spans -70..70.
            float p = (GetMax().X + GetMin().X) / 2f;
            List<List<Vector2>> clip = new List<List<Vector2>>();

            foreach (List<Vector2> path in getPaths())
            {
                clip.Add(Geometry2.TranslatePath(path, new Vector2(-p, -300 / 4f)));
            }

            setPaths(clip);
            // Recomputes the bounds after the shift so width, height and min/max match the centred
            // paths.
            calcMax();

            foreach (List<Vector2> path in getPaths())
            {
                List<Vector2> polyTree = new List<Vector2>();
                // Each path is simplified with a tolerance of 300 / 200 = 1.5 pixels into a new
                // list.
                PolylineTools.SimplifyByHalves(path, 300 / 200f, polyTree);
                getPathsOffset().Add(polyTree);
            }
        }
    }
    /// <summary>
    /// Finds the bounds in a single pass over every point, starting from the extreme float values
    /// so that the first point sets both min and max.
    /// </summary>
    private void calcMax()
    {
        SetMin(new Vector2(Single.MaxValue));
        SetMax(new Vector2(Single.MinValue));

        foreach (List<Vector2> pPath in getPaths())
        {
            foreach (Vector2 p in pPath)
            {
                SetMin(new Vector2(Math.Min(GetMin().X, p.X), Math.Min(GetMin().Y, p.Y)));
                SetMax(new Vector2(Math.Max(GetMax().X, p.X), Math.Max(GetMax().Y, p.Y)));
            }
        }
        setWidth(GetMax().X - GetMin().X);
        setHeight(GetMax().Y - GetMin().Y);
    }
    /// <summary>
    /// Moves all three geometry sets; triangles get a zero z offset, so their depth is unchanged;
    /// min and max are not recomputed here.
    /// </summary>
    public void Translate(Vector2 offset)
    {
        List<List<Vector2>> clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPaths())
        {
            clip.Add(Geometry2.TranslatePath(path, offset));
        }

        setPaths(clip);

        clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPathsOffset())
        {
            clip.Add(Geometry2.TranslatePath(path, offset));
        }

        setPathsOffset(clip);

        if (GetPieces() != null)
        {
            foreach (Triangle2 shape in GetPieces())
            {
                shape.Translate(new Vector33(offset.X, offset.Y, 0));
            }
        }
    }
    /// <summary>
    /// Scales about the origin, which Render's centring placed near the middle of the text, then
    /// refreshes the bounds.
    /// </summary>
    public void Scale(float size)
    {
        List<List<Vector2>> clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPaths())
        {
            List<Vector2> clip2 = new List<Vector2>();
            foreach (Vector2 p in path)
            {
                clip2.Add(new Vector2(p.X * size, p.Y * size));
            }
            clip.Add(clip2);
        }

        setPaths(clip);

        clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPathsOffset())
        {
            List<Vector2> clip2 = new List<Vector2>();
            foreach (Vector2 p in path)
            {
                clip2.Add(new Vector2(p.X * size, p.Y * size));
            }
            clip.Add(clip2);
        }

        setPathsOffset(clip);

        if (GetPieces() != null)
        {
            foreach (Triangle2 shape in GetPieces())
            {
                shape.Scale(size);
            }
        }

        calcMax();
    }
    /// <summary>
    /// Each point is rotated with PointConverter.Rotate; Layout passes the angle in degrees.
    /// </summary>
    public void Rotate(float zAxis)
    {
        List<List<Vector2>> clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPaths())
        {
            clip.Add(path.Select(p => PointConverter.Rotate(p, zAxis)).ToList());
        }

        setPaths(clip);

        clip = new List<List<Vector2>>();
        foreach (List<Vector2> path in getPathsOffset())
        {
            clip.Add(path.Select(p => PointConverter.Rotate(p, zAxis)).ToList());
        }

        setPathsOffset(clip);

        foreach (Triangle2 shape in GetPieces())
        {
            shape.Rotate(zAxis);
        }

        calcMax();
    }

    public void VisitAll(float xAxis)
    {
        foreach (List<Vector2> path in getPaths())
        {
        }

        foreach (List<Vector2> path in getPathsOffset())
        {
        }
    }
    /// <summary>
    /// Caps are built at z = yAxis and z = yAxis + fontSize, for example 0 and 10 for a font size
    /// of 10; the two calls differ only in height and third argument.
    /// </summary>
    public void Split(float yAxis)
    {
        float cz = yAxis;
        float cw = getFontSize() + cz;

        List<Triangle2> c1 = MeshBuilder.TriangulateContours(getPathsOffset(), cz, true, false);
        List<Triangle2> c2 = MeshBuilder.TriangulateContours(getPathsOffset(), cw, false, false);


        GetPieces().AddRange(c1);
        GetPieces().AddRange(c2);

        // One wall per simplified outline joins its points at the bottom height to the same points
        // at the top height.
        foreach (List<Vector2> pPath in getPathsOffset())
        {
            List<Vector33> a = pPath.Select(p => new Vector33(p.X, p.Y, cz)).ToList();
            List<Vector33> d = pPath.Select(p => new Vector33(p.X, p.Y, cw)).ToList();

            GetPieces().AddRange(BeamFactory.CreateWall(a, d, false));
        }
    }
    /// <summary>
    /// Walks the polyline segment by segment and drops a slot every 1.5 average widths; with widths
    /// 100 and 140 the spacing is 180.
    /// </summary>
    public static List<TextPath> Layout(List<Vector2> paths, List<TextPath> texts)
    {
        float distances = 0;

        // Average throws InvalidOperationException when texts is empty; a polyline with fewer than
        // two points yields an empty list.
        float length = texts.Average(c => c.getWidth()) * 1.5f;

        List<Vector2> path = new List<Vector2>();

        int indexText = 0;
        List<TextPath> list = new List<TextPath>();
        int offsetSlice = 3;
        for (int index = 1; index < paths.Count; index += 1)
        {
            Vector2 direction = paths[index] - paths[index - 1];
            Vector2 directionNormalize = direction.Normalized();
            var distance = direction.Length();
            // Atan2 gives the segment's heading in radians, converted to degrees for Rotate.
            var angle = (Single)Math.Atan2(direction.Y, direction.X) * MathHelper.RadiansToDegrees;

            // path is never cleared, so this only runs on the first segment and puts a slot at the
            // polyline's start.
            if (path.Count == 0)
            {
                Vector2 start = paths[index - 1];

                path.Add(start);

                if (indexText < texts.Count)
                {
                    // Rotates before translating so each copy turns about its centred origin and
                    // then moves to the slot.
                    TextPath text = texts[indexText].Clone();
                    text.Rotate(angle);
                    text.Translate(start);
                    list.Add(text);
                }
                indexText++;

                // Slot indices wrap at three times the text count, but only indices below the
                // count place text; with 2 texts, slots 0 and 1 get text and slots 2 to 5 stay
                // empty.
                if (indexText == texts.Count * offsetSlice)
                {
                    indexText = 0;
                }
            }

            while (distances + length < distance)
            {
                distances += length;
                Vector2 current = paths[index - 1] + distances * directionNormalize;
                path.Add(current);

                if (indexText < texts.Count)
                {
                    TextPath text = texts[indexText].Clone();
                    text.Rotate(angle);
                    text.Translate(current);
                    list.Add(text);
                }
                indexText++;
                if (indexText == texts.Count * offsetSlice)
                {
                    indexText = 0;
                }
            }
            // Carries the leftover distance into the next segment so spacing holds across corners.
            // With segments of 250, 100 and 50 and a spacing of 180, slots fall at 0 and 180. The
            // value is then -70, then -170, and the next slot lands 10 into the third segment, at
            // total 360.
            distances -= distance;
        }

        return list;
    }
}
