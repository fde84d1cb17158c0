/*
 * Renders a grid of sample values into a bitmap as smoothly shaded gray quads. The constructor
 * stores the grid shape, derives pixel margins from the pixel sizes and parses a comma-separated
 * list into samples, stored line by line with GetRowCount values per line of constant Y.
 * CreateBitmap visits each cell between four neighbouring samples, shades it through the
 * color-list DrawPolygon overload, and pads the outer cells with strips and corner squares out to
 * the bitmap edges. It then passes the bitmap to DrawingHelpers.FlipVertical and logs the elapsed
 * time.
 */
using System;
using System.Diagnostics;
using SkiaSharp;

internal sealed class PathBuilder
{
    #region Fields

    /// <summary>
    /// Set to rows times columns in the constructor, where it sizes samples.
    /// </summary>
    private int pointCount;

    private float[] samples;

    private int sampleBase;

    private int maxValue;

    private int gridWidth;

    private int gridHeight;

    private int rowCount;

    private int columnCount;

    /// <summary>
    /// The margins use factors 8 and 2.5, while the borders use 4 and 1.25, so each margin equals
    /// two borders: one for each side of the grid.
    /// </summary>
    private int marginWidth;

    private int marginHeight;

    private int borderWidth;

    private int borderHeight;

    private Stopwatch stopwatch = new Stopwatch();

    #endregion

    public PathBuilder(int width, int height, int rows, int columns, float pixelSizeX, float pixelSizeY, string values)
    {
        maxValue = 255;
        sampleBase = 0;
        gridHeight = height;
        gridWidth = width;
        rowCount = rows;
        columnCount = columns;
        pointCount = GetRowCount() * GetColumnCount();
        samples = new float[pointCount];
        // Example: width 1000 and pixelSizeX 80 give marginWidth 8 / 80 * 1000 = 100 and
        // borderWidth 50.
        marginWidth = (int)(8f / pixelSizeX * GetGridWidth());
        marginHeight = (int)(2.5f / pixelSizeY * GetGridHeight());
        borderWidth = (int)(4f / pixelSizeX * GetGridWidth());
        borderHeight = (int)(1.25f / pixelSizeY * GetGridHeight());
        // Empty entries are dropped, so two commas in a row do not shift later samples. Values
        // fill samples in order, and fewer values leave the rest at 0. More than rows*columns
        // values throw IndexOutOfRangeException. float.Parse reads each value using the current
        // culture.
        string[] parts = values.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
        int num = 0;
        foreach (string text in parts)
        {
            GetSamples()[num] = float.Parse(text);
            num++;
        }
    }

    public int GetPointCount() => pointCount;

    /// <summary>
    /// These setters only assign the field; they neither resize samples nor recompute the margins.
    /// </summary>
    public void SetPointCount(int amount) => pointCount = amount;

    public float[] GetSamples() => samples;

    public void SetSamples(float[] values) => samples = values;

    public int GetSampleBase() => sampleBase;

    public void SetSampleBase(int value) => sampleBase = value;

    public int GetMaxValue() => maxValue;

    public void SetMaxValue(int value) => maxValue = value;

    public int GetGridWidth() => gridWidth;

    public void SetGridWidth(int value) => gridWidth = value;

    public int GetGridHeight() => gridHeight;

    public void SetGridHeight(int value) => gridHeight = value;

    public int GetRowCount() => rowCount;

    public void SetRowCount(int value) => rowCount = value;

    public int GetColumnCount() => columnCount;

    public void SetColumnCount(int value) => columnCount = value;

    public SKBitmap CreateBitmap()
    {
        SKBitmap skBitmap1 = new SKBitmap(GetGridWidth(), GetGridHeight(), SKColorType.Bgra8888, SKAlphaType.Unpremul);
        // Cell sizes are truncated to whole pixels: width 1000, marginWidth 100 and 10 samples per
        // line give (1000 - 100) / 9 = 100 pixels. Each axis needs at least two samples for any
        // cell to be drawn.
        int num7 = (int)((float)(GetGridWidth() - marginWidth) / (float)(GetRowCount() - 1));
        int num8 = (int)((float)(GetGridHeight() - marginHeight) / (float)(GetColumnCount() - 1));
        using (SKCanvas skCanvas = new SKCanvas(skBitmap1))
        {
            skCanvas.Clear(SKColors.Black);
            stopwatch.Start();
            int num9 = 0;
            // num9 steps through the lines of the grid and num10 along each line; each pass draws
            // the cell whose top-left sample is num15.
            while (num9 < GetColumnCount() - 1)
            {
                int num10 = 0;
                while (num10 < GetRowCount() - 1)
                {
                    // Any exception in a cell is caught and ignored, and drawing continues with
                    // the next cell.
                    try
                    {
                        // Cells start after the border strips, so the grid spans x from
                        // borderWidth to borderWidth plus (rows - 1) cell widths.
                        int num11 = num9 * num8 + borderHeight;
                        int num12 = num10 * num7 + borderWidth;
                        int num13 = num12 + num7;
                        int num14 = num11 + num8;
                        // Samples are indexed line by line: with 10 samples per line, cell num10 =
                        // 2, num9 = 1 uses samples 12 and 13 on its top edge and 22 and 23 on its
                        // bottom edge.
                        int num15 = num10 + num9 * GetRowCount();
                        int index1 = num15 + 1;
                        int num16 = num15 + GetRowCount();
                        int index2 = num16 + 1;
                        float num17 = GetSamples()[num15];
                        float num18 = GetSamples()[index1];
                        float num19 = GetSamples()[index2];
                        float num20 = GetSamples()[num16];
                        // The center gray is the mean of the four corner samples, capped at 255;
                        // for example, 10, 20, 30 and 40 give 25.
                        int num21 = (int)Math.Min((num17 + num18 + num19 + num20) / 4f, 255f);
                        SKPointI point1 = new SKPointI(num12, num11);
                        SKPointI skPointI1 = new SKPointI(num13, num11);
                        SKPointI point2 = new SKPointI(num13, num14);
                        SKPointI skPointI2 = new SKPointI(num12, num14);
                        byte num22 = (byte)num17;
                        byte num23 = (byte)num18;
                        byte num24 = (byte)num19;
                        byte num25 = (byte)num20;
                        byte num26 = (byte)num21;
                        // Colors follow the point order top-left, top-right, bottom-right,
                        // bottom-left, matching samples num15, index1, index2 and num16.
                        SKColor[] colors = new SKColor[4]
                        {
                            new SKColor(num22, num22, num22),
                            new SKColor(num23, num23, num23),
                            new SKColor(num24, num24, num24),
                            new SKColor(num25, num25, num25)
                        };
                        SKPoint[] points = new SKPoint[4]
                        {
                            point1,
                            skPointI1,
                            point2,
                            skPointI2
                        };
                        DrawPolygon(skCanvas, new SKColor(num26, num26, num26), colors, points);
                        // Cells on the first line also draw a strip from y 0 to borderHeight,
                        // shaded left to right between their two top samples with no vertical
                        // change.
                        if (num9 == 0)
                        {
                            int num27 = (num22 + num23) / 2;
                            SKColor[] skColorArray = new SKColor[4]
                            {
                                new SKColor(num22, num22, num22),
                                new SKColor(num23, num23, num23),
                                new SKColor(num23, num23, num23),
                                new SKColor(num22, num22, num22)
                            };
                            DrawPolygon(skCanvas, num27, skColorArray, new SKPointI(point1.X, 0), new SKSizeI(num7, borderHeight));
                        }
                        // Cells on the last line draw a strip below themselves that is
                        // borderHeight + 20 tall. The far strips are 20 pixels larger than the
                        // near ones, which also covers pixels left over when cell sizes are
                        // truncated.
                        if (num9 == GetColumnCount() - 2)
                        {
                            int num27 = (num24 + num25) / 2;
                            SKColor[] skColorArray = new SKColor[4]
                            {
                                new SKColor(num25, num25, num25),
                                new SKColor(num24, num24, num24),
                                new SKColor(num24, num24, num24),
                                new SKColor(num25, num25, num25)
                            };
                            DrawPolygon(skCanvas, num27, skColorArray, skPointI2, new SKSizeI(num7, borderHeight + 20));
                        }
                        // The first and last cells along a line add left and right strips in the
                        // same way, shaded top to bottom.
                        if (num10 == 0)
                        {
                            int num27 = (num22 + num25) / 2;
                            SKColor[] skColorArray = new SKColor[4]
                            {
                                new SKColor(num22, num22, num22),
                                new SKColor(num22, num22, num22),
                                new SKColor(num25, num25, num25),
                                new SKColor(num25, num25, num25)
                            };
                            DrawPolygon(skCanvas, num27, skColorArray, new SKPointI(0, point1.Y), new SKSizeI(borderWidth, num8));
                        }
                        if (num10 == GetRowCount() - 2)
                        {
                            int num27 = (num23 + num24) / 2;
                            SKColor[] skColorArray = new SKColor[4]
                            {
                                new SKColor(num23, num23, num23),
                                new SKColor(num23, num23, num23),
                                new SKColor(num24, num24, num24),
                                new SKColor(num24, num24, num24)
                            };
                            DrawPolygon(skCanvas, num27, skColorArray, skPointI1, new SKSizeI(borderWidth + 20, num8));
                        }
                        // Each of the four corner cells fills the bitmap corner beyond both strips
                        // with the gray of its outermost sample.
                        if (num10 == 0 && num9 == 0)
                            FillRectangle(skCanvas, 0, 0, borderWidth, borderHeight, num22);
                        if (num10 == GetRowCount() - 2 && num9 == 0)
                            FillRectangle(skCanvas, skPointI1.X, 0, borderWidth + 20, borderHeight, num23);
                        if (num10 == GetRowCount() - 2 && num9 == GetColumnCount() - 2)
                            FillRectangle(skCanvas, point2.X, point2.Y, borderWidth + 20, borderHeight + 20, num24);
                        if (num10 == 0 && num9 == GetColumnCount() - 2)
                            FillRectangle(skCanvas, 0, skPointI2.Y, borderWidth, borderHeight + 20, num25);
                    }
                    catch (Exception)
                    {
                    }
                    ++num10;
                }
                ++num9;
            }
            // This runs before the stopwatch stops, so the logged time includes it.
            DrawingHelpers.FlipVertical(skBitmap1);
            stopwatch.Stop();
            DrawHub.WriteDebug("Drawing Time:" + stopwatch.ElapsedMilliseconds.ToString() + "ms");
        }
        return skBitmap1;
    }

    /// <summary>
    /// Fills a rectangle, given as a position and a size, with one solid gray.
    /// </summary>
    private void FillRectangle(SKCanvas canvas, int x, int y, int width, int height, byte shade)
    {
        using SKPaint skPaint = new SKPaint();
        skPaint.Style = SKPaintStyle.Fill;
        skPaint.Color = new SKColor(shade, shade, shade);
        canvas.DrawRect(x, y, width, height, skPaint);
    }

    /// <summary>
    /// Builds the rectangle's corners from origin and size in top-left, top-right, bottom-right,
    /// bottom-left order, then draws it with shade, cast to byte, as the center gray.
    /// </summary>
    private void DrawPolygon(SKCanvas canvas, int shade, SKColor[] colors, SKPointI origin, SKSizeI size)
    {
        SKPointI skPointI1 = new SKPointI(origin.X, origin.Y);
        SKPointI skPointI2 = new SKPointI(origin.X + size.Width, origin.Y);
        SKPointI skPointI3 = new SKPointI(origin.X + size.Width, origin.Y + size.Height);
        SKPointI skPointI4 = new SKPointI(origin.X, origin.Y + size.Height);
        SKPoint[] skPointArray = new SKPoint[4]
        {
            skPointI1,
            skPointI2,
            skPointI3,
            skPointI4
        };
        DrawPolygon(canvas, new SKColor((byte)shade, (byte)shade, (byte)shade), colors, skPointArray);
    }

    /// <summary>
    /// Splits the quad into four triangles that share its centroid, each blending two corner colors
    /// with centerColor. It expects exactly four points and four colors: the centroid scales the
    /// sum by 0.25 and the loop always draws four triangles.
    /// </summary>
    private void DrawPolygon(SKCanvas canvas, SKColor centerColor, SKColor[] colors, SKPoint[] points)
    {
        using SKPaint skPaint = new SKPaint();
        float num1 = 0.0f;
        float num2 = 0.0f;
        for (int index = 0; index < points.Length; ++index)
        {
            num1 += points[index].X;
            num2 += points[index].Y;
        }
        SKPoint point = new SKPoint(num1 * 0.25f, num2 * 0.25f);
        for (int index1 = 0; index1 < 4; ++index1)
        {
            // The last edge wraps back to point 0 to close the quad.
            int index2 = index1 == 3 ? 0 : index1 + 1;
            canvas.DrawVertices(SKVertexMode.Triangles, new SKPoint[3]
            {
                points[index1],
                points[index2],
                point
            }, new SKColor[3]
            {
                colors[index1],
                colors[index2],
                centerColor
            }, skPaint);
        }
    }

    /// <summary>
    /// Joins AppHost.BuildDataPath, the GUID text, a hyphen and the prefix; it uses no instance
    /// state.
    /// </summary>
    public static string CreateUniqueId(string prefix, Guid guid) => AppHost.BuildDataPath() + guid.ToString() + "-" + prefix;
}
