using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

/// <summary>
/// Builds the triangles of support and plate solids: surfaces of revolution (round shapes from a
/// profile) and the side walls between two outlines.
/// </summary>
public static class BeamFactory
{
    /// <summary>
    /// Turns the profile (points in the XZ plane: X the distance from the axis, Z the height)
    /// once around the axis through origin in the given number of steps. A profile that goes up
    /// the outside gives outward normals.
    /// </summary>
    public static List<Triangle2> CreateRevolved(int segments, Vector33 origin, Vector33 axis, List<Vector33> profile, SKColor? color)
    {
        var rings = new List<Vector33[]>();
        for (int i = 0; i <= segments; i++)
        {
            Matrix4 rotation = Matrix4.CreateFromAxisAngle(axis, (float)(2.0 * Math.PI * (i % segments) / segments));
            rings.Add(profile.Select(p => Vector33.Transform(p, rotation) + origin).ToArray());
        }
        var faces = new List<Triangle2>();
        for (int i = 0; i < segments; i++)
        {
            for (int j = 0; j < profile.Count - 1; j++)
            {
                AddQuad(faces, rings[i][j], rings[i + 1][j], rings[i + 1][j + 1], rings[i][j + 1], false, color);
            }
        }
        return faces;
    }

    /// <summary>
    /// The outline as a closed loop of points at height z.
    /// </summary>
    public static List<Vector33> CreateLoop(List<Vector2> contour, float z)
    {
        return contour.Select(p => new Vector33(p.X, p.Y, z)).ToList();
    }

    /// <summary>
    /// The band of quads between two closed loops of the same point count; flip reverses the
    /// winding, so the wall faces the other way.
    /// </summary>
    public static List<Triangle2> CreateWall(List<Vector33> top, List<Vector33> bottom, bool flip)
    {
        var faces = new List<Triangle2>();
        int n = Math.Min(top.Count, bottom.Count);
        for (int i = 0; i < n; i++)
        {
            int k = (i + 1) % n;
            AddQuad(faces, bottom[i], bottom[k], top[k], top[i], flip, null);
        }
        return faces;
    }

    private static void AddQuad(List<Triangle2> faces, Vector33 a, Vector33 b, Vector33 c, Vector33 d, bool flip, SKColor? color)
    {
        foreach (Triangle2 t in flip ? new[] { new Triangle2(a, c, b), new Triangle2(a, d, c) } : new[] { new Triangle2(a, b, c), new Triangle2(a, c, d) })
        {
            if (color.HasValue)
            {
                t.SetColor(color.Value);
            }
            faces.Add(t);
        }
    }
}
