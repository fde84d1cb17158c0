/*
 * Stores three diameters for an attached sprue-star object, serializes them in a fixed order and
 * draws a schematic preview. Attach writes the base data (unless a project export is running),
 * then a property count, then the three floats, and Detach must read them back in exactly that
 * order. Render takes its widths from the "top", "middle" and "bottom" entries of the render table
 * rather than from the fields. It draws the bands, paths, nodes and arrows, then writes an Origin
 * back into each of those entries.
 */
using System;
using System.Collections.Generic;
using MiteZa.fsettings;
using MiteZa.io;
using SkiaSharp;

namespace MiteZa.objects
{
    [Serializable]
    [FlagAttribute2((byte)0)]
    [FlagAttribute((byte)1)]
    [ModelTypeAttribute(FTypes.FSprueStarInternalSettings)]
    public sealed class FSprueStarInternalSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0.1f, Max = 50, Delta = 0.1f, Editable = true, Name = "DiameterAtTheObject")]
        public float DiameterObject = 1;

        [FRangeAttribute(Min = 0.1f, Max = 50, Delta = 0.1f, Editable = true, Name = "DiameterInTheMiddle")]
        public float DiameterMiddle = 3;

        [FRangeAttribute(Min = 0.1f, Max = 50, Delta = 0.1f, Editable = true, Name = "DiameterAtTheJoint")]
        public float DiameterJoint = 2.5f;

        /// <summary>
        /// Matches the three floats that Attach writes.
        /// </summary>
        public short PropertyCount => 3;

        public void Attach(ISettingSetter stream)
        {
            // The base block is skipped while ExportProject is set, so writer and reader must see
            // the same flag value or the stream falls out of step.
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterObject);
            stream.Write(DiameterMiddle);
            stream.Write(DiameterJoint);
        }
        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            // The count is read and discarded; the three floats follow in the order Attach wrote
            // them.
            SerializationHelper.ReadPropertyCount(stream);
            DiameterObject = stream.ReadFloat();
            DiameterMiddle = stream.ReadFloat();
            DiameterJoint = stream.ReadFloat();
        }


        public override FAttachedObjectSettings CreateInstance()
        {
            // MemberwiseClone copies the three float fields by value, but any reference fields
            // inherited from the base are shared with the original.
            FSprueStarInternalSettings copy = (FSprueStarInternalSettings)MemberwiseClone();
            return copy;
        }

        public override void Render(int w, int h, SKCanvas g, Dictionary<string, PositionSettings> renderTable)
        {
            // The table must hold all three keys or the indexer throws. Width = 900 * OffsetZ /
            // (OffsetY - OffsetX); for example, Z=2, Y=10, X=4 gives 900*2/6 = 300.
            float chg1 = 900f * (float)(renderTable["top"].OffsetZ / (renderTable["top"].OffsetY - renderTable["top"].OffsetX));
            float chg2 = 900f * (float)(renderTable["middle"].OffsetZ / (renderTable["middle"].OffsetY - renderTable["middle"].OffsetX)); ;
            float chg3 = 900f * (float)(renderTable["bottom"].OffsetZ / (renderTable["bottom"].OffsetY - renderTable["bottom"].OffsetX));

            // Integer division applies because w and h are ints, so w=501 places the x coordinate
            // at 250.
            SKPoint point1 = new SKPoint(w / 2, h / 12);
            SKPoint point2 = new SKPoint(w / 2, h / 4);
            SKPoint point3 = new SKPoint(w / 2, h / 2);
            SKPoint point4 = new SKPoint(w / 5, 11 * h / 12);
            SKPoint point5 = new SKPoint(4 * w / 5, 11 * h / 12);

            SKPoint[] rect1 = new SKPoint[] {
                new SKPoint(0, 0),
                new SKPoint(w,0),
                new SKPoint(w, h/12),
                new SKPoint(0, h/12),
            };
            DrawingHelpers.DrawGradientPolygon(g, rect1, false);

            SKPoint[] rect2 = new SKPoint[] {
                new SKPoint(0, 11 * h/12),
                new SKPoint(w,11 * h/12),
                new SKPoint(w, h),
                new SKPoint(0, h),
            };
            DrawingHelpers.DrawGradientPolygon(g, rect2, false);

            //the line connection
            List<Vector2> spline1 = new List<Vector2>();
            // X runs from 0 to 1 along each path and Y is a half-width. The profile starts at the
            // top width, passes through the bottom width in the middle and ends at the middle
            // width, where all three paths meet at point3.
            spline1.Add(new Vector2(0, chg1 / 2));
            spline1.Add(new Vector2(0.1f, chg1 / 2));
            spline1.Add(new Vector2(0.3f, chg3 / 2));
            spline1.Add(new Vector2(0.7f, chg3 / 2));
            spline1.Add(new Vector2(0.9f, chg2 / 2));
            spline1.Add(new Vector2(1, chg2 / 2));

            DrawingHelpers.DrawPathAlongVector(g, point1, point3, spline1);
            DrawingHelpers.DrawPathAlongVector(g, point4, point3, spline1);
            DrawingHelpers.DrawPathAlongVector(g, point5, point3, spline1);

            DrawingHelpers.DrawNode(g, point1, chg1);
            DrawingHelpers.DrawNode(g, point4, chg1);
            DrawingHelpers.DrawNode(g, point5, chg1);
            DrawingHelpers.DrawNode(g, point3, chg2);

            // The cast truncates before halving, so chg1=301.5 gives 301/2 = 150 on each side.
            DrawingHelpers.DrawArrowPair(g, new SKPoint(point1.X - (int)chg1 / 2, point1.Y), new SKPoint(point1.X + (int)chg1 / 2, point1.Y));
            DrawingHelpers.DrawArrowPair(g, new SKPoint(point2.X - (int)chg3 / 2, point2.Y), new SKPoint(point2.X + (int)chg3 / 2, point2.Y));
            DrawingHelpers.DrawArrowPair(g, new SKPoint(point3.X - (int)chg2 / 2, point3.Y), new SKPoint(point3.X + (int)chg2 / 2, point3.Y));

            // These origins are written into the caller's table, so they are visible after Render
            // returns.
            renderTable["top"].Origin = new SKPoint(point1.X + 50, point1.Y);
            renderTable["middle"].Origin = new SKPoint(point3.X + 50, point3.Y);
            renderTable["bottom"].Origin = new SKPoint(point2.X + 90, point2.Y);
        }
    }
}
