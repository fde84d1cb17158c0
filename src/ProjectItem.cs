/*
 * Holds one item's data as plain fields behind paired Get/Set methods, with no validation or
 * derived values; every field keeps its type's default (zero, empty Guid, null) until its setter
 * runs.
 */
using System;
using System.Collections.Generic;

public sealed class ProjectItem
{
    private Guid id;
    private float thickness;
    private float length;
    private float margin;
    private float radius;
    private float tolerance;
    private float opacity;
    private PageLayout material;
    /// <summary>
    /// SetPoints keeps the caller's list itself and GetPoints hands back that same instance, so
    /// edits made through either side are seen by the other.
    /// </summary>
    private List<Vector2> points;
    private string label;

    public Guid GetIdentifier()
    {
        return id;
    }

    public void SetIdentifier(Guid settings)
    {
        id = settings;
    }

    public float GetThickness()
    {
        return thickness;
    }

    public void SetThickness(float x)
    {
        thickness = x;
    }

    public float GetLength()
    {
        return length;
    }

    public void SetLength(float y)
    {
        length = y;
    }

    public float GetMargin()
    {
        return margin;
    }

    public void SetMargin(float z)
    {
        margin = z;
    }

    public float GetRadius()
    {
        return radius;
    }

    public void SetRadius(float s)
    {
        radius = s;
    }

    public float GetTolerance()
    {
        return tolerance;
    }

    public void SetTolerance(float s)
    {
        tolerance = s;
    }

    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float l)
    {
        opacity = l;
    }

    public PageLayout GetMaterial()
    {
        return material;
    }

    /// <summary>
    /// Stores the given PageLayout reference as is; null is accepted.
    /// </summary>
    public void SetMaterial(PageLayout point)
    {
        material = point;
    }

    public List<Vector2> GetPoints()
    {
        return points;
    }

    public void SetPoints(List<Vector2> points)
    {
        this.points = points;
    }

    public string GetLabel()
    {
        return label;
    }

    /// <summary>
    /// Accepts any string, including null or empty, unchanged.
    /// </summary>
    public void SetLabel(string log)
    {
        label = log;
    }
}
