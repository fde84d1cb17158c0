using System;
using System.Collections.Generic;
using SkiaSharp;

/// <summary>
/// A round pillar between two points (a capped cone frustum): the shape of a support beam and of a
/// drainage hole. The constructor takes the two end diameters; SetStartRadius and SetEndRadius set the end radii.
/// SetRadiusX/SetRadiusY stretch the cross-section into an ellipse (the shell node's footprint).
/// </summary>
[ModelType(MiteZa.io.FTypes.FCylinder)]
public class ArcShape : SurfaceMesh, IPropertyHost
{
    private Vector33 _start;
    private Vector33 _end;
    private float _startRadius;
    private float _endRadius;
    private float _radiusX = -1f;
    private float _radiusY = -1f;
    private bool _inverted;

    public ArcShape(SKColor color, Vector33 start, float startDiameter, Vector33 end, float endDiameter, bool inverNorm = false, bool lifting = false, float negative = 0f, bool flat = false)
        : base(Workspace.NextId(4 * Sides), color)
    {
        _start = start;
        _end = end;
        _startRadius = startDiameter / 2f;
        _endRadius = endDiameter / 2f;
        _inverted = inverNorm;
        Rebuild();
    }

    /// <summary>Sides of the round cross-section.</summary>
    private static int Sides => (Workspace.GetSettings().MeshDetail + 1) * 16;

    public short PropertyCount => 0;

    public void Attach(ISettingSetter setter)
    {
        if (!SerializationHelper.SkipBase)
            base.Attach(setter);
        SerializationHelper.WritePropertyCount(setter, PropertyCount);
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.SkipBase)
            base.Detach(reader);
        SerializationHelper.ReadPropertyCount(reader);
    }

    public Vector33 GetStartPoint() => LocalToWorld(_start);

    public Vector33 GetEndPoint() => LocalToWorld(_end);

    public float GetStartRadius() => _startRadius;

    public float GetEndRadius() => _endRadius;

    /// <summary>The larger end radius, or the X radius once the section is stretched.</summary>
    public float GetRadius() => _radiusX > 0f ? _radiusX : Math.Max(_startRadius, _endRadius);

    /// <summary>The start value as given to the constructor (the shell's low height).</summary>
    public float GetLowHeight() => _startRadius * 2f;

    public void SetStartRadius(float radius)
    {
        _startRadius = radius;
        Rebuild();
    }

    public void SetEndRadius(float radius)
    {
        _endRadius = radius;
        Rebuild();
    }

    public void SetRadiusX(float radius)
    {
        _radiusX = radius;
        Rebuild();
    }

    public void SetRadiusY(float radius)
    {
        _radiusY = radius;
        Rebuild();
    }

    /// <summary>
    /// Rings of Sides points around both ends, joined by quads, with a fan cap on each end.
    /// </summary>
    private void Rebuild()
    {
        Vector33 axis = _end - _start;
        Vector33 dir = axis.Length() > 0f ? axis.Normalized() : Vector33.UnitZ;
        Vector33 u = Vector33.Cross(dir, Math.Abs(dir.Z) < 0.9f ? Vector33.UnitZ : Vector33.UnitX).Normalized();
        Vector33 v = Vector33.Cross(dir, u);
        int n = Sides;
        var tris = new List<Triangle2>(4 * n);
        for (int i = 0; i < n; i++)
        {
            Vector33 a0 = Ring(_start, _startRadius, u, v, i, n), a1 = Ring(_start, _startRadius, u, v, i + 1, n);
            Vector33 b0 = Ring(_end, _endRadius, u, v, i, n), b1 = Ring(_end, _endRadius, u, v, i + 1, n);
            Add(tris, a0, a1, b1);
            Add(tris, a0, b1, b0);
            Add(tris, _start, a1, a0);
            Add(tris, _end, b0, b1);
        }
        LoadFaces(tris);
    }

    private Vector33 Ring(Vector33 centre, float radius, Vector33 u, Vector33 v, int i, int n)
    {
        double angle = 2.0 * Math.PI * i / n;
        float rx = _radiusX > 0f ? _radiusX : radius;
        float ry = _radiusY > 0f ? _radiusY : radius;
        return centre + u * (float)(Math.Cos(angle) * rx) + v * (float)(Math.Sin(angle) * ry);
    }

    private void Add(List<Triangle2> tris, Vector33 a, Vector33 b, Vector33 c)
    {
        tris.Add(_inverted ? new Triangle2(a, c, b) : new Triangle2(a, b, c));
    }
}
