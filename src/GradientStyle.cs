using System.Runtime.CompilerServices;
using System.Windows.Forms;
using OpenTK;
using SkiaSharp;

/// <summary>
/// Holds two colours, an angle and an offset. These four values define the box used by both hit
/// tests.
/// </summary>
internal sealed class GradientStyle : ObjectBase
{
    private float angle;

    private Vector33 startColor;

    private Vector33 endColor;

    private float offset;

    public GradientStyle(Vector33 start, Vector33 end, float angleValue, float offsetValue)
    {
        SetAngle(angleValue);
        SetStartColor(start);
        SetOffset(offsetValue);
        // The end colour is stored after Normalized() is applied to it, not as passed in.
        SetEndColor(end.Normalized());
    }

    public float GetAngle()
    {
        return angle;
    }

    public void SetAngle(float value)
    {
        angle = value;
    }

    public Vector33 GetStartColor()
    {
        return startColor;
    }

    public void SetStartColor(Vector33 value)
    {
        startColor = value;
    }

    public Vector33 GetEndColor()
    {
        return endColor;
    }

    public void SetEndColor(Vector33 value)
    {
        endColor = value;
    }

    public float GetOffset()
    {
        return offset;
    }

    public void SetOffset(float value)
    {
        offset = value;
    }

    public GradientStyle Duplicate()
    {
        return (GradientStyle)CloneCore();
    }

    /// <summary>
    /// All four values are copied through the setters. The end colour is copied as stored, so
    /// Normalized() is not applied again.
    /// </summary>
    protected ObjectBase CloneCore()
    {
        GradientStyle gradientStyle = (GradientStyle)base.CloneCore();
        gradientStyle.SetAngle(GetAngle());
        gradientStyle.SetStartColor(GetStartColor());
        gradientStyle.SetOffset(GetOffset());
        gradientStyle.SetEndColor(GetEndColor());
        return gradientStyle;
    }

    /// <summary>
    /// Always false, so a source vector never qualifies.
    /// </summary>
    public override bool CanAcceptSource(Vector33 source)
    {
        return false;
    }

    /// <summary>
    /// Accepts an overlap only if the box built from the four style values intersects its bounding
    /// box.
    /// </summary>
    public override bool CanAccept(BoxTriangleOverlap overlap)
    {
        return GeometryQueries.BoxIntersectsBoundingBox(GetStartColor(), GetEndColor(), GetAngle(), GetOffset(), overlap);
    }

    public override bool CanVisitStatement(HitTestContext context)
    {
        // The first three vertices from GetWorldVertices are treated as one triangle.
        Vector33[] triangle = context.Mesh.GetWorldVertices(context.FaceIndex);
        // This is inverted: a triangle that touches the box stops the visit, and only a miss lets
        // it continue.
        if (GeometryQueries.CheckTriangleAgainstBox(GetStartColor(), GetEndColor(), GetAngle(), GetOffset(), triangle[0], triangle[1], triangle[2]))
        {
            return false;
        }
        return true;
    }
}
