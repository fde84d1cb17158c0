/*
 * Draws a curve icon and holds static state shared by curve math. CurveDrawing outlines a
 * four-point polygon in black and a three-point polygon in the button color. CurveContext keeps
 * the points, scales and two style matrices. ComputeDelta needs StartPoint and EndPoint set first,
 * and SaveStyles and RestoreStyles are used in pairs.
 */
using System.Text;
using SkiaSharp;

internal sealed class CurveDrawing : SceneBase
{
    public CurveDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKPoint[] points = new SKPoint[4]
        {
            new SKPoint(0.2f, 0.0f),
            new SKPoint(1f, 0.75f),
            new SKPoint(1f, 0.9f),
            new SKPoint(0.2f, 0.15f)
        };
        SKColor black = SKColors.Black;
        bool filled = false;
        string tag = StringTable.GetString(-1394830532);
        SKPoint[] points2 = new SKPoint[3]
        {
            new SKPoint(0.45f, 0.35f),
            new SKPoint(0.4f, 0.8f),
            new SKPoint(0.1f, 0.5f)
        };
        SKColor buttonColor = RenderDefaults.GetButtonColor();
        bool filled2 = false;
        string tag2 = StringTable.GetString(-1394830532);
        DrawPolygon(points, black, filled, tag);
        DrawPolygon(points2, buttonColor, filled2, tag2);
    }
}

public sealed class CurveContext
{
    public static Vector33 StartPoint;

    public static Vector33 ControlPointB;

    public static Vector33 EndPoint;

    public static Vector33 Delta;

    public static Vector33 DeltaNormal;

    public static float Offset;

    public static float ScaleX = 1f;

    public static float ScaleY = 1f;

    public static Matrix4 PrimaryStyle = Matrix4.IdentityMatrix;

    public static Matrix4 SecondaryStyle = Matrix4.IdentityMatrix;

    private static Matrix4 savedPrimaryStyle = Matrix4.IdentityMatrix;

    private static Matrix4 savedSecondaryStyle = Matrix4.IdentityMatrix;

    public static void ComputeDelta()
    {
        // Delta points from EndPoint toward StartPoint, and DeltaNormal is its unit-length form.
        Delta = StartPoint - EndPoint;
        DeltaNormal = Delta.Normalized();
    }

    public static void SaveStyles()
    {
        savedPrimaryStyle = PrimaryStyle;
        savedSecondaryStyle = SecondaryStyle;
        // Both styles become identity after being saved. A second SaveStyles before RestoreStyles
        // overwrites the saved matrices.
        PrimaryStyle = Matrix4.IdentityMatrix;
        SecondaryStyle = Matrix4.IdentityMatrix;
    }

    public static void RestoreStyles()
    {
        PrimaryStyle = savedPrimaryStyle;
        SecondaryStyle = savedSecondaryStyle;
    }

    public Vector2 ComputeNormalizedPoint(int index, int count)
    {
        // X maps index/count onto -1..1 and Y = 1 - |X|, then the point is normalized. Example:
        // index 1, count 4 gives X = -0.5, Y = 0.5, about (-0.707, 0.707). Index 2 gives (0, 1). A
        // count of 0 divides by zero in float and yields infinity or NaN without an exception.
        Vector2 point = new Vector2((float)index / (float)count * 2f - 1f, 0f);
        if (point.X < 0f)
        {
            point.Y = point.X + 1f;
        }
        else
        {
            point.Y = 1f - point.X;
        }

        return point.Normalized();
    }

    public Vector2 ComputeNormalizedPointCopy(int index, int count)
    {
        // Gives the same result as ComputeNormalizedPoint for any index and count.
        Vector2 point = new Vector2((float)index / (float)count * 2f - 1f, 0f);
        if (point.X < 0f)
        {
            point.Y = point.X + 1f;
        }
        else
        {
            point.Y = 1f - point.X;
        }

        return point.Normalized();
    }
}
