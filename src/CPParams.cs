/*
 * Draws a two-part polygon sample scene and applies per-axis coordinate correction to SLA
 * contours. PolygonSamples fills an L-shaped area and a smaller block beside it in fractional
 * coordinates, each in a shade of the button color. SlaCoordinateCorrector reads X and Y offset
 * tables from machine settings once, at construction. RunLayers then shifts every contour point in
 * place by the offsets looked up for its coordinates.
 */
using MiteZa.fsettings;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

internal sealed class PolygonSamples : SceneBase
{
    public PolygonSamples(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // The block spans x 0 to 0.4 and y 0.6 to 1, leaving a 0.1 gap to the L shape, whose notch
        // runs from 0.5 to 1.
        SKPoint[] leftPart = new SKPoint[] {
            new SKPoint(0, 0.6f),
            new SKPoint(0.4f, 0.6f),
            new SKPoint(0.4f, 1f),
            new SKPoint(0, 1)
        };
        SKColor color = RenderDefaults.GetButtonColor();
        DrawPolygon(leftPart, color, false, StringTable.Get(-1394830532));
        //right part
        SKPoint[] rightPart = new SKPoint[] {
            new SKPoint(0, 0f),
            new SKPoint(1, 0f),
            new SKPoint(1, 1f),
            new SKPoint(0.5f, 1f),
            new SKPoint(0.5f, 0.5f),
            new SKPoint(0, 0.5f)
        };
        // The same button color is shifted by 40, so the right part gets a different shade from
        // the left.
        SKColor color2 = DrawingHelpers.OffsetColor(RenderDefaults.GetButtonColor(), 40);
        DrawPolygon(rightPart, color2, false, StringTable.Get(-1394830532));
    }
}

internal sealed class SlaCoordinateCorrector : PrintStepBase
{
    /// <summary>
    /// This is true only when both correction flags are on and the machine is SLA. Otherwise both
    /// tables stay null and RunLayers returns before using them.
    /// </summary>
    private bool m_isCorrectionModel;
    private List<Point2D> scaleXCorrectionPoints;
    private List<Point2D> scaleYCorrectionPoints;
    public SlaCoordinateCorrector(Machine machine) : base(ResourceStrings.Status_ModelCorrection())
    {
        if (machine.SlaCoordinateCorrection && machine.SectionSlaCoordinateCorrection && machine.Type == MachineType.SLA) {
            this.m_isCorrectionModel = true;
            this.scaleXCorrectionPoints = ParseCorrectionTable(machine.SlaCoordinateCorrectionX);
            this.scaleYCorrectionPoints = ParseCorrectionTable(machine.SlaCoordinateCorrectionY);
        }
    }

    public override void RunLayers(List<Contour> lstSFl, int num)
    {
        if (!this.m_isCorrectionModel)
        {
            return;
        }

        Stopwatch sw = StartTimer();
        Contour model;
        int j;
        double xDiff;
        double yDiff;
        foreach (Contour onceSFL in lstSFl)
        {
            model = onceSFL;

            for (j = 0; j < model.Points.Count; j++)
            {
                // Each axis is corrected independently: the X offset depends only on the point's X
                // and the Y offset only on its Y.
                xDiff = Geometry2.Interpolate(this.scaleXCorrectionPoints, (model.Points[j].X));
                yDiff = Geometry2.Interpolate(this.scaleYCorrectionPoints, (model.Points[j].Y));
                model.Points[j] += new Point2D(xDiff, yDiff);
            }
        }
        StopTimer(sw);
    }

    /// <summary>
    /// Reads correction points from lines holding a coordinate and its offset separated by a space, sorted by coordinate.
    /// </summary>
    /// <param name="strPoints">Lines of "coordinate offset" pairs</param>
    /// <returns></returns>
    public static List<Point2D> ParseCorrectionTable(string strPoints)
    {
        string[] strVal;
        List<Point2D> pointsResult = new List<Point2D>();
        if (string.IsNullOrEmpty(strPoints))
        {
            return pointsResult;
        }
        using StringReader reader = new StringReader(strPoints);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            // Every character except digits, spaces, dots and minus signs is dropped, so "10,
            // -0.05" becomes tokens "10" and "-0.05". With two spaces, token 1 is empty and the
            // line is skipped.
            strVal = System.Text.RegularExpressions.Regex.Replace(line, "[^0-9 .\\-]", string.Empty).Split(' ');
            if (strVal.Length > 1)
            {
                double x = 0, y = 0;
                if (double.TryParse(strVal[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(strVal[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    pointsResult.Add(new Point2D(x, y));
                }
            }
        }
        // The tables are sorted by coordinate; duplicate coordinates are kept. Null or empty input
        // gives an empty table.
        return pointsResult.OrderBy((d) => d.X).ToList();
    }
}
